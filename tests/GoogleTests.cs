using System;
using System.Linq;
using Google.GData.Calendar;
using Xunit;

/// <summary>The geocoder and the calendar jobs, through the program's classes and the site, against the Google stand-in.</summary>
[Collection("site")]
public class GoogleTests
{
    [Fact]
    public void AddressesArePlacedFromTheGazetteer()
    {
        // The gazetteer places this address at the Springfield coordinates. An unknown place such
        // as "Atlantis" makes GetGeography return false instead of throwing.
        var location = Site.Get("GetAddressLocation?address=" + Uri.EscapeDataString("1 Main St, Springfield, IL"));
        Assert.Equal(39.7817m, location["latitude"]);
        Assert.Equal(-89.6501m, location["longitude"]);
        LatLong nowhere;
        Assert.False(new Geocode().GetGeography("Atlantis", out nowhere));

        int category = Seed.Category("Geocoded");
        int chicago = Seed.Professional("geo-chicago@example.com", category, 41.8864, -87.6186);
        int springfield = Seed.Professional("geo-springfield@example.com", category, 39.7817, -89.6501);
        // Both seeded professionals are in a fresh category, so the list must hold exactly these
        // two, with Springfield first. An address the gazetteer doesn't know gives an empty list.
        var found = Site.Get("GetClosestProfessionalsFromAddress?catid=" + category + "&address=" + Uri.EscapeDataString("Peoria, IL 61602"));
        Assert.Equal(new[] { springfield, chicago }, ((object[])found).Select(r => (int)((dynamic)r)["id"]));
        Assert.Empty(Site.Get("GetClosestProfessionalsFromAddress?catid=" + category + "&address=Atlantis"));
    }

    [Fact]
    public void ProfessionalLocationIsSetReadAndDeleted()
    {
        var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
        // Under de-DE the decimal separator is a comma, so any number formatting or parsing in
        // Geocode that follows the current culture would misread the coordinates. The culture is
        // set back before the read that follows the move.
        System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        int category = Seed.Category("Located"), professional = Seed.Professional("located@example.com", category, 40.1164, -88.2434);
        var geocode = new Geocode();
        // The final argument compares to 6 decimal places.
        Assert.Equal(40.1164, geocode.GetProfessionalLocation(professional).latitude, 6);
        LatLong place;
        Assert.True(geocode.GetGeography("Decatur, IL", out place));
        geocode.SetProfessionalGeography(professional, place);
        // The professional now sits exactly at the Decatur point and is the only one in the
        // category, so the search from that point returns one result at a distance between 0 and
        // 1.
        Assert.InRange(geocode.GetClosestProfessionals(place, category).Single().distance, 0, 1);
        System.Threading.Thread.CurrentThread.CurrentCulture = culture;
        Assert.Equal(39.8403, geocode.GetProfessionalLocation(professional).latitude, 6);
        geocode.DeleteProfessionalLocation(professional);
        // After the delete, the professional must not be among the featured ones, and reading its
        // location gives null.
        Assert.DoesNotContain(professional, geocode.GetFeaturedProfessionals().Select(r => r.id));
        Assert.Null(geocode.GetProfessionalLocation(professional));
    }

    static CalendarService Service() { return new CalendarService("PetCareTests"); }

    [Fact]
    public void CalendarsAreCreatedRenamedAndDeleted()
    {
        var google = new GoogleCalendar();
        CalendarEntry calendar;
        string error;
        Assert.True(google.CreateNewCalendar(Service(), "Dr. Vee", "Free slots of Dr. Vee", out calendar, out error));
        Assert.Equal("Dr. Vee", calendar.Title.Text);
        Assert.True(google.logged);
        Assert.Equal("someone@example.com", google.GoogleLogin(Service(), "someone@example.com", "pw").Credentials.Username);
        Assert.Equal("Dr. Vee Clinic", google.UpdateCalendar(Service(), "Dr. Vee Clinic", "Free slots of Dr. Vee", "US/Eastern").Title.Text);
        // The calendar's first link is used as its feed URI for deleting, and later, in
        // NewCalendar, for adding and reading events.
        string feed = calendar.Links[0].AbsoluteUri;
        google.DeleteCalendar(Service(), feed);
        var service = google.GoogleLogin(Service(), "", "");
        // Lists the account's own calendars from the URL in app settings, to check that the
        // deleted one is gone.
        var left = service.Query(new CalendarQuery(System.Configuration.ConfigurationManager.AppSettings["GoogleOwnCalendarsUrl"]));
        Assert.DoesNotContain(left.Entries, e => e.Title.Text == "Dr. Vee Clinic");
    }

    static Uri NewCalendar(string name)
    {
        CalendarEntry calendar;
        string error;
        new GoogleCalendar().CreateNewCalendar(Service(), name, name, out calendar, out error);
        return new Uri(calendar.Links[0].AbsoluteUri);
    }

    static EventEntry[] Events(Uri feed, DateTime from, DateTime to)
    {
        var service = new GoogleCalendar().GoogleLogin(Service(), "", "");
        // With SingleEvents set, a recurring event is expanded into one entry per occurrence.
        // NumberToRetrieve of 100 covers every event these tests create in a month.
        var query = new EventQuery { Uri = feed, StartTime = from, EndTime = to, SingleEvents = true, NumberToRetrieve = 100 };
        return service.Query(query).Entries.Cast<EventEntry>().ToArray();
    }

    [Fact]
    public void EventsAreCreatedExpandedUpdatedAndDeleted()
    {
        var google = new GoogleCalendar();
        Uri feed = NewCalendar("Events");
        var single = google.CreateSingleEvent(Service(), feed, "Free", new DateTime(2030, 6, 3, 9, 0, 0), new DateTime(2030, 6, 3, 9, 30, 0));
        Assert.Equal(new DateTime(2030, 6, 3, 9, 0, 0), single.Times[0].StartTime);
        // 3 June 2030 is a Monday, so WEEKLY on MO,WE gives the 3rd, 5th, 10th and 12th. The
        // occurrence on the 12th, the UNTIL day, is expected as well.
        google.CreateRecurringEvent(Service(), feed, "Mornings", new DateTime(2030, 6, 3, 10, 0, 0), new DateTime(2030, 6, 3, 10, 30, 0), "WEEKLY", "MO,WE", new DateTime(2030, 6, 12));
        var occurrences = Events(feed, new DateTime(2030, 6, 1), new DateTime(2030, 7, 1)).Where(e => e.Title.Text == "Mornings").ToArray();
        Assert.Equal(new[] { 3, 5, 10, 12 }, occurrences.Select(e => e.Times[0].StartTime.Day));
        Assert.Equal(4, occurrences.Select(e => e.EventId).Distinct().Count());

        // The test expects the updated event to hold two times, so the new time is kept next to
        // the old one instead of replacing it.
        var updated = google.UpdateCalendarEntry(Service(), single, "Taken", new DateTime(2030, 6, 4, 9, 0, 0), new DateTime(2030, 6, 4, 9, 30, 0), null);
        var read = Events(feed, new DateTime(2030, 6, 1), new DateTime(2030, 7, 1)).Single(e => e.EventId == single.EventId);
        Assert.Equal("Taken", read.Title.Text);
        Assert.Equal(2, read.Times.Count);

        google.DeleteCalendarEntry(Service(), feed, single.EventId);
        Assert.DoesNotContain(Events(feed, new DateTime(2030, 6, 1), new DateTime(2030, 7, 1)), e => e.EventId == single.EventId);
    }

    [Fact]
    public void SyncedSlotsFollowTheCalendarAndCanBeBooked()
    {
        var google = new GoogleCalendar();
        Uri feed = NewCalendar("Sync");
        int professional = Seed.Professional("sync@example.com", Seed.Category("Sync"), 40, -89);
        int owner = Seed.Account("sync-owner@example.com").id;
        int reason = Seed.Reason(professional, "Checkup", 30);
        using (var pdc = new PetDataContext())
        {
            // Storing the feed as the professional's calendarurl makes SyncCalendar read this
            // calendar.
            pdc.Professionals.Single(p => p.id == professional).calendarurl = feed.AbsoluteUri;
            pdc.SubmitChanges();
        }
        var day = DateTime.Today.AddDays(3);
        var moved = google.CreateSingleEvent(Service(), feed, "Free", day.AddHours(9), day.AddHours(9.5));
        var kept = google.CreateSingleEvent(Service(), feed, "Free", day.AddHours(11), day.AddHours(11.5));
        var gone = google.CreateSingleEvent(Service(), feed, "Free", day.AddHours(13), day.AddHours(13.5));
        var lockedGone = google.CreateSingleEvent(Service(), feed, "Free", day.AddHours(15), day.AddHours(15.5));
        // With a null range, the first sync turns all four free events into AvailableTimes rows.
        google.SyncCalendar(professional, null, null);
        using (var pdc = new PetDataContext())
        {
            Assert.Equal(4, pdc.AvailableTimes.Count(a => a.professionalid == professional));
            pdc.AvailableTimes.Single(a => a.eventid == lockedGone.EventId).locked = true;
            pdc.SubmitChanges();
        }

        // The 20 ms pause makes the update to "moved" carry a later time than "kept", which the
        // check on updated values below depends on.
        System.Threading.Thread.Sleep(20);
        google.UpdateCalendarEntry(Service(), moved, "Free", null, null, null);
        google.DeleteCalendarEntry(Service(), feed, gone.EventId);
        google.DeleteCalendarEntry(Service(), feed, lockedGone.EventId);
        google.SyncCalendar(professional, null, null);
        using (var pdc = new PetDataContext())
        {
            var rows = pdc.AvailableTimes.Where(a => a.professionalid == professional).ToList();
            // "gone" lost its row, but "lockedGone" keeps its row because it was locked, although
            // its event was deleted too.
            Assert.Equal(new[] { moved.EventId, kept.EventId, lockedGone.EventId }.OrderBy(i => i), rows.Select(r => r.eventid).OrderBy(i => i));
            Assert.True(rows.Single(r => r.eventid == moved.EventId).updated > rows.Single(r => r.eventid == kept.EventId).updated);
        }

        var days = Site.Get("GetProfessionalCalendar?professionalid=" + professional + "&start=" + day.ToString("yyyy-MM-dd") + "T00:00:00&finish=" + day.AddDays(1).ToString("yyyy-MM-dd") + "T00:00:00");
        // The day shows three slots: moved, kept and the locked one.
        Assert.Equal(3, days[0]["AvailableTimes"].Length);
        int slot;
        using (var pdc = new PetDataContext()) slot = pdc.AvailableTimes.Single(a => a.eventid == kept.EventId).id;
        Assert.True(Site.Get("BookAppointments?avtimeid=" + slot + "&loginid=" + owner + "&reasonids=" + reason + "&petType=Dog&specialInstructionstring=&petName=Rex&petWeight=9&petGender=M&breed=Lab&temperament=calm")["success"]);

        var lastDay = google.CreateSingleEvent(Service(), feed, "Free", day.AddDays(1).AddHours(9), day.AddDays(1).AddHours(9.5));
        // The range runs up to noon of the next day, so it covers lastDay's 9:00 event. Syncing
        // twice must still leave exactly one row for it, so a repeated sync adds no duplicates.
        google.SyncCalendar(professional, day, day.AddDays(1).AddHours(12));
        google.SyncCalendar(professional, day, day.AddDays(1).AddHours(12));
        using (var pdc = new PetDataContext())
            Assert.Single(pdc.AvailableTimes.Where(a => a.eventid == lastDay.EventId));
    }
}
