/*
 * Mirrors a professional's Google Calendar events into AvailableTimes rows and creates, renames,
 * deletes and edits calendars and events through the GData Calendar API. Nearly every method that
 * takes a CalendarService first calls GoogleLogin when its Credentials are null, which falls back
 * to the account and password in the app settings. SyncCalendar opens its own PetDataContext and
 * service, reads a window of events, and inserts, updates or deletes rows to match.
 * CreateSingleEvent and CreateRecurringEvent both end in CreateEvent, and CreateNewCalendar falls
 * back to UpdateCalendar when the new calendar comes back with a different title. Failures are
 * emailed through userprofileservice; some methods swallow them and others rethrow.
 */
using System;
using System.Data;
using System.Linq;
using System.Web.UI;
using System.Collections.Generic;
using Google.GData.Client;
using Google.GData.Calendar;
using Google.GData.Extensions;
using System.Globalization;

public class GoogleCalendar
{
    /// <summary>
    /// Set to true by GoogleLogin right after it sets credentials on a service, and it stays true
    /// for later calls on this instance.
    /// </summary>
    public bool logged = false;

    public Google.GData.Calendar.CalendarService googleService;

    public GoogleCalendar() { }

    /// <summary>
    /// Inserts a row for each feed event whose EventId has no row in the window, updates unlocked
    /// rows whose stored updated time is older than the event's, and deletes unlocked rows left
    /// without an event. Every error is emailed and swallowed, and changes submitted before it stay
    /// in the database.
    /// </summary>
    public void SyncCalendar(int professionalid, DateTime? startInterval, DateTime? endInterval)
    {
        // An id of 0 returns before any data context is opened.
        if (professionalid == 0)
        {
            return;
        }

        PetDataContext pdc = new PetDataContext();

        try
        {
            // First throws when no professional has this id; the catch below emails that error.
            Professional professional = pdc.Professionals.Where(o => o.id == professionalid).First();
            Uri calendarFeedUri = new Uri(professional.calendarurl);
            // The default window runs from 30 days before now to 90 days after now, so a call at
            // noon covers noon 30 days back to noon 90 days ahead.
            if (!startInterval.HasValue)
            {
                startInterval = DateTime.Now.AddDays(-30);
            }
            if (!endInterval.HasValue)
            {
                endInterval = DateTime.Now.AddDays(90);
            }

            // This local service hides the field of the same name, and empty username and password
            // make GoogleLogin use the configured account.
            CalendarService googleService = new CalendarService("GoogleService");
            googleService = GoogleLogin(googleService, "", "");

            Google.GData.Calendar.EventQuery gevq = new Google.GData.Calendar.EventQuery();
            // SingleEvents asks for recurring events as separate instances, and at most 1000
            // entries are fetched, ordered by start time.
            gevq.TimeZone = "GMT-05:00";
            gevq.Uri = calendarFeedUri;
            gevq.ExtraParameters = "orderby=starttime";
            gevq.NumberToRetrieve = 1000;
            gevq.StartTime = startInterval.Value;
            gevq.EndTime = endInterval.Value;
            gevq.SingleEvents = true;

            EventFeed eventFeed = googleService.Query(gevq);

            // The rows of the feed's window: slots that end after its start and start before its
            // end, as the feed's start-min and start-max choose events.
            var availableTimeQuery = pdc.AvailableTimes
                .Where(at => at.professionalid == professionalid && at.finish > startInterval.Value && at.start < endInterval.Value);

            // Work is done only when the counts differ or the newest event was updated after the
            // newest row. With 4 events and 4 rows and no newer event, nothing changes.
            // FirstOrDefault on the rows cannot be null here, because this branch is reached only
            // when the row count is above zero.
            if ((eventFeed.Entries.Count > 0 && availableTimeQuery.Count() <= 0) ||
                (eventFeed.Entries.Count <= 0 && availableTimeQuery.Count() > 0) ||
                (eventFeed.Entries.Count != availableTimeQuery.Count()) ||
                (availableTimeQuery.Count() > 0 && eventFeed.Entries.Count > 0 &&
                    eventFeed.Entries.OrderByDescending(e => e.Updated).First().Updated >
                    availableTimeQuery.OrderByDescending(at => at.updated).FirstOrDefault().updated))
            {
                // Rows are removed from this list as their events are matched, so after the loop
                // it holds only the rows whose event is missing from the feed.
                var availableTimesLeft = availableTimeQuery.ToList();
                foreach (Google.GData.Client.AtomEntry entry in eventFeed.Entries)
                {
                    // Each entry is cast to EventEntry and looked up in the database by EventId,
                    // so the lookup sees rows inserted earlier in this loop.
                    if (availableTimeQuery.Where(ot => ot.eventid == ((Google.GData.Calendar.EventEntry)entry).EventId).FirstOrDefault() == null)
                    {
                        //create a new quota's record.
                        AvailableTime time = new AvailableTime();
                        time.professionalid = professionalid;
                        // Only the first When of the entry is stored as the row's start and
                        // finish.
                        time.start = ((Google.GData.Calendar.EventEntry)entry).Times.First().StartTime;
                        time.finish = ((Google.GData.Calendar.EventEntry)entry).Times.First().EndTime;
                        time.eventid = ((Google.GData.Calendar.EventEntry)entry).EventId;
                        time.updated = entry.Updated;

                        pdc.AvailableTimes.InsertOnSubmit(time);
                        // Each insert is submitted at once, so a later feed entry with the same
                        // EventId finds this row and takes the update branch.
                        pdc.SubmitChanges();
                    }
                    else
                    {
                        //update quota's record.
                        AvailableTime t = availableTimeQuery.Where(at => at.eventid == ((Google.GData.Calendar.EventEntry)entry).EventId).FirstOrDefault();
                        // A matched row leaves the leftover list even when it is locked or already
                        // current, so it is kept and not deleted.
                        availableTimesLeft = availableTimesLeft.Where(at => at.eventid != ((Google.GData.Calendar.EventEntry)entry).EventId).ToList();
                        // Locked rows are never overwritten, and unlocked rows are overwritten
                        // only when the event's Updated is later than the stored updated.
                        if (!t.locked && t.updated < entry.Updated)
                        {
                            // Fetches the same row as t a second time; the change is saved through
                            // it.
                            AvailableTime at = availableTimeQuery.Where(ot => ot.eventid == ((Google.GData.Calendar.EventEntry)entry).EventId).FirstOrDefault();
                            at.professionalid = professionalid;
                            at.start = ((Google.GData.Calendar.EventEntry)entry).Times.First().StartTime;
                            at.finish = ((Google.GData.Calendar.EventEntry)entry).Times.First().EndTime;
                            at.eventid = ((Google.GData.Calendar.EventEntry)entry).EventId;
                            at.updated = entry.Updated;
                            pdc.SubmitChanges();
                        }


                    }
                }

                if (availableTimesLeft.Count() > 0)
                {
                    // Only unlocked leftovers are deleted, so a locked row outlives its event.
                    pdc.AvailableTimes.DeleteAllOnSubmit(availableTimesLeft.Where(at => !at.locked));
                    pdc.SubmitChanges();
                }
            }
        }
        catch (Exception err)
        {
            userprofileservice.Sendemailwithexception(err);
        }
        finally
        {
            pdc.Dispose();
        }
    }

    /// <summary>
    /// Creates an owned calendar in US/Eastern and returns it through calendar. It returns false with
    /// errormsg when the new calendar cannot be given its name.
    /// </summary>
    public bool CreateNewCalendar(CalendarService googleService, String calendarName, String calendarSummary, out CalendarEntry calendar, out string errormsg)
    {
        // Errors from Insert are not caught in this method and reach the caller.
        if (googleService.Credentials == null)
        {
            googleService = GoogleLogin(googleService, "", "");
        }

        calendar = new CalendarEntry();

        calendar.Title.Text = calendarName;
        calendar.Summary.Text = calendarSummary;
        calendar.TimeZone = "US/Eastern";
        calendar.Hidden = false;
        calendar.Selected = true;

        // The calendar is posted to the owned-calendars feed URL taken from the
        // GoogleOwnCalendarsUrl setting.
        Uri postUri = new Uri(System.Configuration.ConfigurationManager.AppSettings["GoogleOwnCalendarsUrl"]);
        CalendarEntry newCalendar = googleService.Insert(postUri, calendar);
        // When the server returns another title, UpdateCalendar looks the calendar up by name or
        // summary and sets the title again.
        if (newCalendar.Title.Text != calendarName)
        {
            newCalendar = UpdateCalendar(googleService, calendarName, calendarSummary, calendar.TimeZone);
        }

        // The out parameter is replaced by the server's entry, or by UpdateCalendar's result.
        calendar = newCalendar;
        // UpdateCalendar gives back a blank entry when it cannot find or rename the calendar.
        if (newCalendar.Title.Text != calendarName)
        {
            errormsg = "Unable to name the new calendar " + calendarName + ".";
            return false;
        }

        errormsg = null;
        return true;
    }

    /// <summary>
    /// Reads the owned-calendars feed, takes the first calendar whose title equals calendarName or
    /// whose summary equals calendarSummary, sets its title, marks it Selected and saves. Any
    /// exception, including the one that follows when nothing matches and entry is null, returns a
    /// new blank CalendarEntry.
    /// </summary>
    public Google.GData.Calendar.CalendarEntry UpdateCalendar(CalendarService googleService, String calendarName, String calendarSummary, String calendarTimeZone)
    {
        if (googleService.Credentials == null)
        {
            googleService = GoogleLogin(googleService, "", "");
        }

        // Instantiate a CalendarQuery object to query an individual's calendar
        CalendarQuery query = new CalendarQuery();
        query.Uri = new Uri(System.Configuration.ConfigurationManager.AppSettings["GoogleOwnCalendarsUrl"]);

        try
        {
            CalendarFeed feed = googleService.Query(query);

            var list = feed.Entries;

            // Find the entry that updates
            CalendarEntry entry = (CalendarEntry)list.Where(e => e.Title.Text == calendarName || e.Summary.Text == calendarSummary).FirstOrDefault();

            entry.Title.Text = calendarName;
            entry.Selected = true;
            entry.Update();

            return entry;
        }
        catch
        {
            return new CalendarEntry();
        }
    }



    /// <summary>
    /// Finds the owned calendar whose first link's AbsoluteUri equals calendarUrl and deletes it.
    /// When nothing matches, nothing happens, and errors from the feed query are not caught.
    /// </summary>
    public void DeleteCalendar(CalendarService googleService, String calendarUrl)
    {
        if (googleService.Credentials == null)
        {
            googleService = GoogleLogin(googleService, "", "");
        }

        // Instantiate a CalendarQuery object to query an individual's calendar
        CalendarQuery query = new CalendarQuery();
        query.Uri = new Uri(System.Configuration.ConfigurationManager.AppSettings["GoogleOwnCalendarsUrl"]);

        CalendarFeed feed = googleService.Query(query);
        CalendarEntry entry = (CalendarEntry)feed.Entries.Where(c => c.Links[0].AbsoluteUri == calendarUrl).FirstOrDefault();

        // Delete the calendar
        if (entry != null)
        {
            entry.Selected = true;
            try
            {
                // Deletion failures are emailed to the developer and not rethrown.
                entry.Delete();
            }
            catch (GDataRequestException err)
            {
                userprofileservice.Sendemailwithexception(err.Message, err.StackTrace);
            }
        }
    }

    /// <summary>
    /// Changes the title and appends a time span, then saves. An error from Update is emailed to the
    /// developer and thrown on to the caller.
    /// </summary>
    public Google.GData.Calendar.EventEntry UpdateCalendarEntry(CalendarService googleService, Google.GData.Calendar.EventEntry entry, String newTitle, DateTime? startTime, DateTime? endTime, System.Web.UI.Page page)
    {
        if (googleService.Credentials == null)
        {
            googleService = GoogleLogin(googleService, "", "");
        }

        if (newTitle != null)
            entry.Title.Text = newTitle;
        // The span is appended with Add, so the entry keeps its earlier times; it is added only
        // when both start and end are given.
        if (startTime != null && endTime != null)
            entry.Times.Add(new When(startTime.Value, endTime.Value, true));

        try
        {
            entry.Update();
        }
        catch (Exception err)
        {
            userprofileservice.Sendemailwithexception(err.Message, err.StackTrace);
            throw;
        }

        return entry;
    }

    /// <summary>
    /// Builds an event titled entryTitle with the content "Free" and the location "Office", then
    /// inserts it into calendarUrl. A null recurData makes a single event; otherwise the recurrence
    /// text sets the times, and startTime and finishTime go unused.
    /// </summary>
    public Google.GData.Calendar.EventEntry CreateEvent(CalendarService googleService, Uri calendarUrl, String entryTitle, DateTime? startTime, DateTime? finishTime, String recurData)
    {
        if (googleService.Credentials == null)
        {
            googleService = GoogleLogin(googleService, "", "");
        }

        Google.GData.Calendar.EventEntry entry = new Google.GData.Calendar.EventEntry();
        entry.Title.Text = entryTitle;
        entry.Content.Content = "Free";

        Google.GData.Extensions.Where eventLocation = new Google.GData.Extensions.Where();
        eventLocation.ValueString = "Office";
        entry.Locations.Add(eventLocation);

        if (recurData == null) // if single event
        {
            Google.GData.Extensions.When eventTime = new Google.GData.Extensions.When();

            if (startTime != null)
            {
                // Without a start the event begins now, and without a finish it lasts 30 minutes,
                // so a start of 10:00 alone gives 10:00 to 10:30.
                eventTime.StartTime = startTime.Value;
            }
            else
            {
                eventTime.StartTime = System.DateTime.Now;
            }

            if (finishTime != null)
            {
                eventTime.EndTime = finishTime.Value;
            }
            else
            {
                eventTime.EndTime = eventTime.StartTime.AddMinutes(30);
            }

            entry.Times.Add(eventTime);
        }
        else
        {
            Google.GData.Extensions.Recurrence rec = new Google.GData.Extensions.Recurrence();

            rec.Value = recurData;
            entry.Recurrence = rec;

        }

        // When Insert fails, the error is emailed to the developer and thrown on to the caller.
        AtomEntry insertedEntry = new Google.GData.Client.AtomEntry();
        try
        {
            insertedEntry = googleService.Insert(calendarUrl, entry);
        }
        catch (Exception err)
        {
            userprofileservice.Sendemailwithexception(err.Message, err.StackTrace);
            throw;
        }

        // The entry the server returns, not the one built here, is cast and given back.
        return (Google.GData.Calendar.EventEntry)insertedEntry;
    }

    //Creates a single event.
    public Google.GData.Calendar.EventEntry CreateSingleEvent(CalendarService googleService, Uri calendarUrl, String entryTitle, DateTime? startTime, DateTime? finishTime)
    {
        return CreateEvent(googleService, calendarUrl, entryTitle, startTime, finishTime, null);
    }

    //Creates a recurring event.
    public Google.GData.Calendar.EventEntry CreateRecurringEvent(CalendarService googleService, Uri calendarUrl, String entryTitle, DateTime startTime, DateTime finishTime, String FREQ, string BYDAY, DateTime? UNTIL)
    {
        if (googleService.Credentials == null)
        {
            googleService = GoogleLogin(googleService, "", "");
        }

        // A non-empty FREQ with no UNTIL repeats for three months from startTime.
        if (FREQ != "" && !UNTIL.HasValue)
        {
            UNTIL = startTime.AddMonths(3);
        }

        // Times are written in UTC as yyyyMMddTHHmmss with a trailing Z, and UNTIL is written as a
        // date only. FREQ and BYDAY must not be null, because Trim is called on them.
        string recurData = "DTSTART:" + startTime.ToUniversalTime().ToString("yyyyMMddTHHmmss") + "Z\r\n" +
                    "DTEND:" + finishTime.ToUniversalTime().ToString("yyyyMMddTHHmmss") + "Z\r\n" +
                    "RRULE:" + (FREQ.Trim() != "" ? ("FREQ=" + FREQ) : "") + (BYDAY.Trim() != "" ? (";BYDAY=" + BYDAY) : "") + (UNTIL != null ? (";UNTIL=" + UNTIL.Value.ToUniversalTime().ToString("yyyyMMdd")) : "") + "\r\n";


        // With FREQ "WEEKLY", BYDAY "MO" and an UNTIL, the rule line reads
        // RRULE:FREQ=WEEKLY;BYDAY=MO;UNTIL=yyyyMMdd, and empty FREQ and BYDAY with no UNTIL leave
        // RRULE: alone.
        return CreateEvent(googleService, calendarUrl, entryTitle, startTime, finishTime, recurData);

    }

    /// <summary>
    /// Deletes the event whose EventId equals entryID; when the query finds no such event, nothing
    /// is deleted.
    /// </summary>
    public void DeleteCalendarEntry(CalendarService googleService, Uri calendarUrl, string entryID)
    {
        try
        {
            if (googleService.Credentials == null)
            {
                googleService = GoogleLogin(googleService, "", "");
            }

            // Instantiate a CalendarQuery object to query the entries
            Google.GData.Calendar.EventQuery query = new Google.GData.Calendar.EventQuery();

            // The event is fetched by appending its id to the feed URL. An error is emailed to the
            // developer and thrown on to the caller.
            query.Uri = new Uri(calendarUrl.ToString() + "/" + entryID);
            // The query asks for times in US/Eastern.
            query.TimeZone = "US/Eastern";

            EventFeed feed = googleService.Query(query);
            var list = feed.Entries;

            AtomEntry entry = list.Where(e => ((Google.GData.Calendar.EventEntry)e).EventId.ToString() == entryID).FirstOrDefault();

            if (entry != null)
            {
                entry.Delete();
            }
        }
        catch (Exception err)
        {
            userprofileservice.Sendemailwithexception(err.Message, err.StackTrace);
            throw;
        }
    }

    //Logs into Google account and gets a CalendarService to use for the rest of the function calls
    public CalendarService GoogleLogin(CalendarService googleService, String username, String password)
    {
        // Any exception returns the service as it was, possibly still without credentials, and
        // leaves logged unchanged.
        try
        {
            // Existing credentials are kept.
            if (googleService.Credentials != null)
            {
                return googleService;
            }

            // Set account credentials: the given ones, or else the site's calendar account from the settings.
            ((GDataGAuthRequestFactory)googleService.RequestFactory).Handler = System.Configuration.ConfigurationManager.AppSettings["GoogleClientLoginUrl"];
            googleService.setUserCredentials(string.IsNullOrEmpty(username) ? System.Configuration.ConfigurationManager.AppSettings["GoogleCalendarAccount"] : username,
                string.IsNullOrEmpty(password) ? System.Configuration.ConfigurationManager.AppSettings["GoogleCalendarPassword"] : password);
            logged = true;

            return googleService;
        }
        catch
        {
            return googleService;
        }
    }

    /// <summary>
    /// Builds a service whose requests carry an AuthSub token read from the page session's
    /// sessionToken entry. The token argument is not read, and a missing session entry throws on
    /// ToString.
    /// </summary>
    public Google.GData.Calendar.CalendarService getGoogleCalendarService(string token, Page page)
    {
        GAuthSubRequestFactory authFactory = new GAuthSubRequestFactory("cl", "GoogleService");
        authFactory.Token = page.Session["sessionToken"].ToString();
        Google.GData.Calendar.CalendarService service =
            new Google.GData.Calendar.CalendarService(authFactory.ApplicationName);
        service.RequestFactory = authFactory;

        return service;

    }

    /// <summary>
    /// Maps the two-letter day codes MO through SA; any other value, including SU or null, gives
    /// Sunday.
    /// </summary>
    private DayOfWeek ParseDayOfWeek(string val)
    {
        switch (val)
        {
            case "MO": return DayOfWeek.Monday;
            case "TU": return DayOfWeek.Tuesday;
            case "WE": return DayOfWeek.Wednesday;
            case "TH": return DayOfWeek.Thursday;
            case "FR": return DayOfWeek.Friday;
            case "SA": return DayOfWeek.Saturday;
            default: return DayOfWeek.Sunday;
        }
    }


    /// <summary>
    /// Turns yyyyMMddTHHmmss into yyyy-MM-dd HH:mm:ss, and a date-only yyyyMMdd into yyyy-MM-dd.
    /// The inserts run from the right end first, so the earlier positions stay valid. A string
    /// longer than 8 must be at least 13 long, and any string at least 6 long.
    /// </summary>
    private string ParseICSDate(string s)
    {
        // 20080925T133000
        // 0123456789012345
        if (s.Length > 8)
        {
            s = s.Insert(13, ":");
            s = s.Insert(11, ":");
            s = s.Insert(9, " ");
            s = s.Remove(8, 1);
        }
        s = s.Insert(6, "-");
        s = s.Insert(4, "-");
        return s;
    }


    /// <summary>
    /// Every occurrence of "public" is replaced, so a feed URL ending in /public/full becomes
    /// /private/full.
    /// </summary>
    protected Uri calendarStringNormalize(string calendarUrlstring)
    {
        if (calendarUrlstring.Contains("public"))
        {
            calendarUrlstring = calendarUrlstring.Replace("public", "private");
        }

        return new Uri(calendarUrlstring);
    }
}
