/*
 * Defines the serializable data-contract types that the services return: professional search
 * results with coordinates and distance, login and booking outcomes, and available time slots
 * grouped by day. ResultItem nests ProfessionalDay, which holds AvailableTimeInfo slots, along
 * with ProfessionalFieldData and VisitReasonInfo. AvailableTimeInfo carries the same fields that
 * SyncCalendar writes to AvailableTimes rows.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.Linq;
using History = System.Collections.Generic.List<ResultItem>;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using System.Web.Configuration;

/// <summary>
/// One professional in a search result, with name, address, position, distance and category, plus
/// nested calendar days, fields, practices, visit reasons and image bytes.
/// </summary>
[Serializable()]
[DataContract]
public class ResultItem  
{
    [DataMember]
    public int id { get; set; }

    [DataMember]
    public int accountid { get; set; }

    [DataMember]
    public string name { get; set; }

    [DataMember]
    public string firstname { get; set; }

    [DataMember]
    public string lastname { get; set; }

    [DataMember]
    public string address1 { get; set; }

    [DataMember]
    public string address2 { get; set; }

    [DataMember]
    public double distance { get; set; }

    [DataMember]
    public double latitude { get; set; }

    [DataMember]
    public double longitude { get; set; }

    [DataMember]
    public string category { get; set; }

    /// <summary>
    /// These members are public fields, not properties; DataMember serializes them the same way.
    /// </summary>
    [DataMember]
    public ProfessionalDay[] calendar;

    [DataMember]
    public ProfessionalFieldData[] fields;

    [DataMember]
    public string[] practices;

    [DataMember]
    public VisitReasonInfo[] reasons;

    [DataMember]
    public byte[] image;


 
}

/// <summary>
/// A point given as latitude and longitude.
/// </summary>
[Serializable()]
[DataContract]
public class LatLong 
{
    [DataMember]
    public double latitude { get; set; }

    [DataMember]
    public double longitude { get; set; }


}


/// <summary>
/// On success, id holds the account's id; otherwise errormsg explains the failure.
/// </summary>
[DataContract]
public class LoginCreateResult
{
    [DataMember]
    public bool success { get; set; }

    [DataMember]
    public int id { get; set; }

    [DataMember]
    public string errormsg { get; set; }
}

[DataContract]
public class BookingResult
{
    [DataMember]
    public bool success { get; set; }

    [DataMember]
    public string errormsg { get; set; }
}


/// <summary>
/// One available slot of a professional, with the event id it came from.
/// </summary>
[Serializable()]
[DataContract]
public class AvailableTimeInfo
{
    [DataMember]
    public int id { get; set; }

    [DataMember]
    public DateTime start { get; set; }

    [DataMember]
    public DateTime finish { get; set; }

    [DataMember]
    public string eventid { get; set; }

    [DataMember]
    public int professionalid { get; set; }

    /// <summary>
    /// SyncCalendar never overwrites or deletes a row whose locked flag is set.
    /// </summary>
    [DataMember]
    public bool locked { get; set; }

    /// <summary>
    /// SyncCalendar compares this time with the event's Updated to decide whether to refresh the
    /// slot.
    /// </summary>
    [DataMember]
    public DateTime updated { get; set; }
}

/// <summary>
/// The available slots of one professional on a single date.
/// </summary>
[Serializable()]
[DataContract]
public class ProfessionalDay
{
    public ProfessionalDay()
    {
    }

    [DataMember]
    public DateTime date { get; set; }

    [DataMember]
    public AvailableTimeInfo[] AvailableTimes { get; set; }
}

/// <summary>
/// An Appointment with the practice and professional names added, plus the visit reasons as one
/// string.
/// </summary>
[DataContract]
public class AppointmentInfo : Appointment
{
    [DataMember]
    public string practicename { get; set; }

    [DataMember]
    public string professionalname { get; set; }
    
    [DataMember]
    public string reasonslist { get; set; }
}

/// <summary>
/// One of a professional's fields (a TypeField's name with its contents and image).
/// </summary>
[Serializable()]
[DataContract]
public class ProfessionalFieldData
{
    [DataMember]
    public string name { get; set; }

    [DataMember]
    public string contents { get; set; }

    /// <summary>
    /// Binary comes from System.Data.Linq, unlike the byte array in ResultItem.
    /// </summary>
    [DataMember]
    public Binary image { get; set; }
}

/// <summary>
/// A visit reason a professional offers.
/// </summary>
[Serializable()]
[DataContract]
public class VisitReasonInfo
{
    [DataMember]
    public int id { get; set; }

    [DataMember]
    public string name { get; set; }
}
