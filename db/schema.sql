-- The PetAppointments_New database: one table for each [Table] class in src/, plus locations.
-- The SQL Server stand-in (stubs/SqlServer) runs this file on an empty database.

CREATE TABLE [dbo].[AccountTypes] (
    [accountid] INT NOT NULL,
    [typeid] INT NOT NULL,
    PRIMARY KEY ([accountid], [typeid])
);

CREATE TABLE [dbo].[Appointments] (
    [id] INT IDENTITY(1,1) PRIMARY KEY,
    [professionalid] INT NOT NULL,
    [accountid] INT NOT NULL,
    [start] DATETIME NOT NULL,
    [finish] DATETIME NOT NULL,
    [reason] NVARCHAR(100),
    [petName] NVARCHAR(50),
    [petType] NVARCHAR(50),
    [PetWeight] NVARCHAR(50),
    [PetGender] NVARCHAR(50),
    [Breed] NVARCHAR(50),
    [PetTemperament] NVARCHAR(100),
    [PetDoB] DATETIME,
    [specialInstruction] NVARCHAR(MAX),
    [newclient] BIT,
    [active] BIT
);

CREATE TABLE [dbo].[BookedAppointments] (
    [AppointmentId] INT NOT NULL,
    [AvailableTimeId] INT NOT NULL,
    PRIMARY KEY ([AppointmentId], [AvailableTimeId])
);

CREATE TABLE [dbo].[Breeds] (
    [id] INT IDENTITY(1,1) PRIMARY KEY,
    [breedname] VARCHAR(50) NOT NULL
);

CREATE TABLE [dbo].[Accounts] (
    [id] INT IDENTITY(1,1) PRIMARY KEY,
    [email] NVARCHAR(200) NOT NULL,
    [password] NVARCHAR(50) NOT NULL,
    [firstname] NVARCHAR(50) NOT NULL,
    [lastname] NVARCHAR(50) NOT NULL,
    [phone] NVARCHAR(50) NOT NULL,
    [provider] BIT NOT NULL,
    [activated] BIT NOT NULL,
    [name] NVARCHAR(50),
    [street] NVARCHAR(50),
    [city] NVARCHAR(50),
    [state] NVARCHAR(50),
    [zip] NVARCHAR(50),
    [notifyphone] BIT,
    [notifysms] BIT,
    [notifyemail] BIT
);

CREATE TABLE [dbo].[ProfessionalFields] (
    [professionalid] INT NOT NULL,
    [fieldid] INT NOT NULL,
    [contents] NVARCHAR(2000),
    [image] IMAGE,
    PRIMARY KEY ([professionalid], [fieldid])
);

CREATE TABLE [dbo].[FacebookUsers] (
    [accountid] INT NOT NULL,
    PRIMARY KEY ([accountid])
);

CREATE TABLE [dbo].[HappyCustomersImages] (
    [id] INT IDENTITY(1,1) PRIMARY KEY,
    [professionalid] INT NOT NULL,
    [imageURL] NVARCHAR(MAX) NOT NULL,
    [occurred] DATETIME NOT NULL,
    [thumbnailURL] NVARCHAR(MAX) NOT NULL
);

CREATE TABLE [dbo].[Pets] (
    [id] INT IDENTITY(1,1) PRIMARY KEY,
    [petname] VARCHAR(50) NOT NULL,
    [pettypeid] INT NOT NULL,
    [dob] DATE,
    [weight] DECIMAL(18,0),
    [gender] VARCHAR(50) NOT NULL,
    [breedid] INT,
    [immunization] VARCHAR(50),
    [spayed] VARCHAR(50),
    [note] VARCHAR(256),
    [userid] INT
);

CREATE TABLE [dbo].[PetTypes] (
    [id] INT IDENTITY(1,1) PRIMARY KEY,
    [pettype] VARCHAR(50) NOT NULL
);

CREATE TABLE [dbo].[PetPhotos] (
    [petid] INT NOT NULL,
    [photoid] INT NOT NULL,
    PRIMARY KEY ([petid], [photoid])
);

CREATE TABLE [dbo].[VisitReasons] (
    [id] INT IDENTITY(1,1) PRIMARY KEY,
    [typeid] INT NOT NULL,
    [name] NVARCHAR(50) NOT NULL
);

CREATE TABLE [dbo].[AppReasons] (
    [appid] INT NOT NULL,
    [reasonid] INT NOT NULL,
    PRIMARY KEY ([appid], [reasonid])
);

CREATE TABLE [dbo].[AreasPractice] (
    [id] INT IDENTITY(1,1) PRIMARY KEY,
    [typeid] INT NOT NULL,
    [name] NVARCHAR(50) NOT NULL
);

CREATE TABLE [dbo].[PetRecords] (
    [petid] INT NOT NULL,
    [recordid] INT NOT NULL,
    PRIMARY KEY ([petid], [recordid])
);

CREATE TABLE [dbo].[Photos] (
    [id] INT IDENTITY(1,1) PRIMARY KEY,
    [filename] VARCHAR(50) NOT NULL,
    [mimetype] VARCHAR(250) NOT NULL,
    [fileblob] IMAGE NOT NULL
);

CREATE TABLE [dbo].[PracticeImages] (
    [id] INT IDENTITY(1,1) PRIMARY KEY,
    [accountid] INT NOT NULL,
    [imageURL] NVARCHAR(MAX) NOT NULL,
    [occurred] DATETIME NOT NULL
);

CREATE TABLE [dbo].[Professionals] (
    [id] INT IDENTITY(1,1) PRIMARY KEY,
    [firstname] NVARCHAR(50),
    [lastname] NVARCHAR(50),
    [phone] NVARCHAR(50),
    [email] NVARCHAR(50),
    [calendarurl] NVARCHAR(2000),
    [image] IMAGE,
    [accountid] INT,
    [notifyphone] BIT,
    [notifysms] BIT,
    [notifyemail] BIT
);

CREATE TABLE [dbo].[ProfessionalCovers] (
    [id] INT IDENTITY(1,1) PRIMARY KEY,
    [professionalid] INT NOT NULL,
    [imageURL] NVARCHAR(MAX) NOT NULL,
    [occurred] DATETIME NOT NULL
);

CREATE TABLE [dbo].[ProfessionalImages] (
    [id] INT IDENTITY(1,1) PRIMARY KEY,
    [professionalid] INT NOT NULL,
    [imageURL] NVARCHAR(MAX) NOT NULL,
    [occurred] DATETIME NOT NULL,
    [thumbnailURL] NVARCHAR(MAX) NOT NULL
);

CREATE TABLE [dbo].[ProfessionalReviews] (
    [id] INT IDENTITY(1,1) PRIMARY KEY,
    [appointmentid] INT NOT NULL,
    [RatingRecommend] INT NOT NULL,
    [RatingWaitTime] INT NOT NULL,
    [comment] NVARCHAR(MAX),
    [useUserName] BIT NOT NULL,
    [occurred] DATETIME NOT NULL
);

CREATE TABLE [dbo].[ProfessionalReviewsResponses] (
    [id] INT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE [dbo].[ProfessionalsClients] (
    [professionalid] INT NOT NULL,
    [accountid] INT NOT NULL,
    PRIMARY KEY ([professionalid], [accountid])
);

CREATE TABLE [dbo].[ReasonDurations] (
    [professionalid] INT NOT NULL,
    [reasonid] INT NOT NULL,
    [duration] INT,
    PRIMARY KEY ([professionalid], [reasonid])
);

CREATE TABLE [dbo].[Records] (
    [id] INT IDENTITY(1,1) PRIMARY KEY,
    [filename] VARCHAR(50) NOT NULL,
    [mimetype] VARCHAR(250) NOT NULL,
    [fileblob] VARBINARY(MAX)
);

CREATE TABLE [dbo].[Types] (
    [id] INT IDENTITY(1,1) PRIMARY KEY,
    [name] NVARCHAR(50) NOT NULL
);

CREATE TABLE [dbo].[Users] (
    [id] INT IDENTITY(1,1) PRIMARY KEY
);

CREATE TABLE [dbo].[aspnet_Membership] (
    [UserId] UNIQUEIDENTIFIER NOT NULL,
    PRIMARY KEY ([UserId])
);

CREATE TABLE [dbo].[AvailableTime] (
    [id] INT IDENTITY(1,1) PRIMARY KEY,
    [professionalid] INT NOT NULL,
    [start] DATETIME NOT NULL,
    [finish] DATETIME NOT NULL,
    [eventid] NVARCHAR(50) NOT NULL,
    [updated] DATETIME NOT NULL,
    [locked] BIT NOT NULL
);

CREATE TABLE [dbo].[ProfessionalPractices] (
    [professionalid] INT NOT NULL,
    [practiceid] INT NOT NULL,
    PRIMARY KEY ([professionalid], [practiceid])
);

CREATE TABLE [dbo].[ProfessionalReasons] (
    [professionalid] INT NOT NULL,
    [reasonid] INT NOT NULL,
    PRIMARY KEY ([professionalid], [reasonid])
);

CREATE TABLE [dbo].[TypeFields] (
    [id] INT IDENTITY(1,1) PRIMARY KEY,
    [typeid] INT NOT NULL,
    [name] NVARCHAR(50) NOT NULL
);

CREATE TABLE [dbo].[locations] (
    [id] INT IDENTITY(1,1) PRIMARY KEY,
    [professionalid] INT,
    [location] GEOGRAPHY
);
