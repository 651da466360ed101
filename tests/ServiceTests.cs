/*
 * Calls PetService.svc operations over HTTP on the running site and checks their JSON answers
 * against rows written by Seed or straight through PetDataContext. GETs go through Site.Get, which
 * parses the answer into dictionaries and object arrays reached with dynamic. POSTs go through
 * Site.Post, whose answers sit under a key named after the operation plus Result. Dates are read
 * back as UTC, so tests turn them to local time before comparing them with seeded values.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net.Http;
using Xunit;

/// <summary>PetService.svc's operations over HTTP, on rows of the tests' own.</summary>
[Collection("site")]
public class ServiceTests
{
    /// <summary>
    /// Reads the id of each item in a parsed JSON array, in order.
    /// </summary>
    static int[] Ids(dynamic items) { return ((object[])items).Select(i => (int)((dynamic)i)["id"]).ToArray(); }

    [Fact]
    public void CategoriesAreListed()
    {
        Seed.Category("Vet");
        Seed.Category("Groomer");
        // Other tests add categories too, so the list is only checked to contain these two.
        var names = ((object[])Site.Get("GetCategories")).Select(c => (string)((dynamic)c)["name"]).ToList();
        Assert.Contains("Vet", names);
        Assert.Contains("Groomer", names);
    }

    [Fact]
    public void ProfessionalsAreSearchedByCategoryAndDistance()
    {
        int category = Seed.Category("Search");
        int far = Seed.Professional("far@example.com", category, 41.8781, -87.6298);
        int near = Seed.Professional("near@example.com", category, 39.7817, -89.6501);
        // Sorting far first and comparing with far, near checks that exactly these two come back,
        // in either order.
        Assert.Equal(new[] { far, near }, ((int[])Ids(Site.Get("GetProfessionalsByCategory?catid=" + category))).OrderByDescending(i => i == far));
        // Searching from 39.80, -89.64 is expected to list near first and far second.
        var closest = Site.Get("GetClosestProfessionalsFromLatLong?lat=39.80&longg=-89.64&catid=" + category);
        Assert.Equal(new[] { near, far }, Ids(closest));
        // far's distance is expected between 280000 and 300000, which fits the roughly 286 km
        // between the two points counted in metres.
        Assert.InRange((double)(decimal)closest[1]["distance"], 280000, 300000);
        Assert.Equal("Search", closest[0]["category"]);
        // address2 is expected to be built from the account's city, state and zip, with a leading
        // space.
        Assert.Equal(" Springfield, IL 62701", closest[0]["address2"]);
        // A category with no professionals gives an empty list.
        Assert.Empty(Site.Get("GetClosestProfessionalsFromLatLong?lat=39.80&longg=-89.64&catid=" + Seed.Category("Empty")));
        var featured = Ids(Site.Get("GetFeaturedProfessionals"));
        Assert.Contains(near, featured);
        Assert.Contains(far, featured);
        int client = Seed.Account("favorite@example.com").id;
        // Linking client to near makes near that client's only favourite.
        using (var pdc = new PetDataContext())
        {
            pdc.ProfessionalsClients.InsertOnSubmit(new ProfessionalsClient { professionalid = near, accountid = client });
            pdc.SubmitChanges();
        }
        Assert.Equal(new[] { near }, Ids(Site.Get("GetFavoriteProfessionals?loginid=" + client)));
    }

    [Fact]
    public void CalendarShowsAWeekOfFreeSlots()
    {
        int professional = Seed.Professional("week@example.com", Seed.Category("Week"), 40, -89);
        var monday = new DateTime(2030, 3, 4);
        Seed.Slot(professional, monday.AddHours(10));
        Seed.Slot(professional, monday.AddHours(9));
        Seed.Slot(professional, monday.AddDays(2).AddHours(14));
        // Seven days from the Monday give seven entries, one per day, even where a day has no
        // slots.
        var days = Site.Get("GetProfessionalCalendar?professionalid=" + professional + "&start=2030-03-04T00:00:00&finish=2030-03-11T00:00:00");
        Assert.Equal(7, days.Length);
        Assert.Equal(monday.AddDays(1), ((DateTime)days[1]["date"]).ToLocalTime());
        // Slots seeded at 10:00 then 9:00 come back sorted by start.
        Assert.Equal(new[] { monday.AddHours(9), monday.AddHours(10) }, ((object[])days[0]["AvailableTimes"]).Select(a => ((DateTime)((dynamic)a)["start"]).ToLocalTime()));
        Assert.Empty(days[1]["AvailableTimes"]);
        Assert.Single(days[2]["AvailableTimes"]);
    }

    [Fact]
    public void BookingLocksTheSlotsAndShowsInTheOwnersAppointments()
    {
        int professional = Seed.Professional("book@example.com", Seed.Category("Book"), 40, -89);
        int owner = Seed.Account("booker@example.com").id;
        // Checkup takes 60 minutes, and Surgery has no duration set for this professional.
        int checkup = Seed.Reason(professional, "Checkup", 60), surgery = Seed.Reason(professional, "Surgery", null);
        var nine = new DateTime(2030, 4, 1, 9, 0, 0);
        // 9:00 and 9:30 are back to back and together cover Checkup. The 12:00 slot has nothing
        // after it.
        int first = Seed.Slot(professional, nine), second = Seed.Slot(professional, nine.AddMinutes(30));
        int alone = Seed.Slot(professional, nine.AddHours(3));
        string pet = "&petType=Dog&specialInstructionstring=&petName=Rex&petWeight=10&petGender=M&breed=Lab&temperament=calm";

        var booked = Site.Get("BookAppointments?avtimeid=" + first + "&loginid=" + owner + "&reasonids=" + checkup + pet + "&dob=2020-05-01T00:00:00");
        Assert.True(booked["success"]);
        using (var pdc = new PetDataContext())
        {
            // A 60-minute booking from 9:00 locks both 30-minute slots and ends at 10:00.
            Assert.True(pdc.AvailableTimes.Where(a => a.id == first || a.id == second).All(a => a.locked));
            var appointment = pdc.Appointments.Single(a => a.accountid == owner);
            Assert.Equal(nine.AddHours(1), appointment.finish);
            // dob in the query becomes the appointment's PetDoB.
            Assert.Equal(new DateTime(2020, 5, 1), appointment.PetDoB);
            Assert.True(appointment.newclient);
        }
        var appointments = Site.Get("GetAppointments?loginid=" + owner);
        Assert.Equal("Checkup", appointments[0]["reasonslist"]);
        // professionalname joins the first and last name, Pat and the email that Seed stores as
        // lastname.
        Assert.Equal("Pat book@example.com", appointments[0]["professionalname"]);

        var taken = Site.Get("BookAppointments?avtimeid=" + first + "&loginid=" + owner + "&reasonids=" + checkup + pet);
        Assert.False(taken["success"]);
        // The 9:00 slot is locked now, so booking it again fails.
        Assert.StartsWith("Cannot find an open appointment slot between", taken["errormsg"]);
        var runOut = Site.Get("BookAppointments?avtimeid=" + alone + "&loginid=" + owner + "&reasonids=" + checkup + pet);
        // The lone 12:00 slot cannot hold 60 minutes, so it fails with the same message.
        Assert.StartsWith("Cannot find an open appointment slot between", runOut["errormsg"]);
        var noDuration = Site.Get("BookAppointments?avtimeid=" + alone + "&loginid=" + owner + "&reasonids=" + surgery + pet);
        Assert.Equal("Error booking: Professional has not set a duration for this type of reason.", noDuration["errormsg"]);
    }

    [Fact]
    public void ProfessionalImageIsStoredAndReadFullAndSmall()
    {
        int professional = Seed.Professional("image@example.com", Seed.Category("Image"), 40, -89);
        var png = new MemoryStream();
        using (var bitmap = new Bitmap(120, 60)) bitmap.Save(png, ImageFormat.Png);
        // The PNG goes base64-encoded and escaped in the query string of a GET.
        string query = Uri.EscapeDataString(Convert.ToBase64String(png.ToArray()));
        using (var client = new HttpClient())
            Assert.True(client.GetAsync(Site.Url + "PetService.svc/EditProfessionalImage?professionalid=" + professional + "&imagebinary=" + query).Result.IsSuccessStatusCode);
        // GetProfessionalImage answers with a JSON array of numbers, which Bytes turns back into
        // image bytes.
        using (var full = Image.FromStream(new MemoryStream(Bytes(Site.Get("GetProfessionalImage?professionalid=" + professional + "&getSmallImage=false")))))
            Assert.Equal(new Size(120, 60), full.Size);
        // The small form of 120x60 is 55x27: 55/120 of 60 is 27.5, which comes out as 27.
        using (var small = Image.FromStream(new MemoryStream(Bytes(Site.Get("GetProfessionalImage?professionalid=" + professional + "&getSmallImage=true")))))
            Assert.Equal(new Size(55, 27), small.Size);
    }

    /// <summary>
    /// The serializer gives each number as a boxed int, so each is unboxed to int before narrowing
    /// to byte.
    /// </summary>
    static byte[] Bytes(object[] json) { return json.Select(b => (byte)(int)b).ToArray(); }

    [Fact]
    public void SignUpAndLogInAnswerEachCase()
    {
        using (var client = new HttpClient())
        {
            var person = new { email = "sign@example.com", password = "pw1", firstname = "Nia", lastname = "Quinn", phone = "555-0199", isprovider = false };
            // The same fields with email set to nobody fail on the email check alone.
            Assert.Equal("Invalid email!", Site.Post(client, "PetService.svc/CreateLogin", new { email = "nobody", person.password, person.firstname, person.lastname, phone = "1", person.isprovider })["CreateLoginResult"]["errormsg"]);
            var created = Site.Post(client, "PetService.svc/CreateLogin", person)["CreateLoginResult"];
            Assert.True(created["success"]);
            int id = created["id"];
            // A second sign-up with the same email is refused.
            Assert.Equal("User exists! Did you forget your password?", Site.Post(client, "PetService.svc/CreateLogin", person)["CreateLoginResult"]["errormsg"]);
            // New accounts start unactivated, so logging in fails until the row's activated flag
            // is set below.
            Assert.Equal("The account is not activated!", Site.Post(client, "PetService.svc/Login", new { person.email, person.password })["LoginResult"]["errormsg"]);
            using (var pdc = new PetDataContext())
            {
                pdc.Accounts.Single(a => a.id == id).activated = true;
                pdc.SubmitChanges();
                // The stored password differs from the plain one, so it is not kept as typed.
                Assert.NotEqual(person.password, pdc.Accounts.Single(a => a.id == id).password);
            }
            // A wrong password is reported as a missing account.
            Assert.Equal("The account does not exist!", Site.Post(client, "PetService.svc/Login", new { person.email, password = "wrong" })["LoginResult"]["errormsg"]);
            var login = Site.Post(client, "PetService.svc/Login", new { person.email, person.password })["LoginResult"];
            Assert.True(login["success"]);
            // A successful login returns the id that CreateLogin gave.
            Assert.Equal(id, login["id"]);
        }
    }
}
