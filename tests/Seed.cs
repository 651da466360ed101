/*
 * Writes test rows through PetDataContext: categories, accounts, professionals with a category
 * link and a location, visit reasons with optional durations, and 30-minute slots. Each method
 * returns the new id or entity. Every method opens and disposes its own context, so rows are
 * committed before the caller uses them. Owner logs a seeded account in through a Browser, and
 * Mails reads the messages the site writes to its mail folder.
 */
using System;
using System.Linq;

/// <summary>Rows of the tests' own, written through the program's classes.</summary>
public static class Seed
{
    public static int Category(string name)
    {
        using (var pdc = new PetDataContext())
        {
            var type = new Type { name = name };
            pdc.Types.InsertOnSubmit(type);
            pdc.SubmitChanges();
            // The id is filled in by SubmitChanges, so it is read only after the submit.
            return type.id;
        }
    }

    public static Account Account(string email, bool provider = false, bool activated = true)
    {
        using (var pdc = new PetDataContext())
        {
            // Every seeded account gets the password secret, hashed through
            // PetService.HashPassword, and Owner.LoggedIn depends on that. The name Practice of
            // plus the email is what the practice image file name is expected to be built from.
            var account = new Account { email = email, password = PetService.HashPassword("secret"), firstname = "Ann", lastname = "Lee", phone = "555-0100",
                provider = provider, activated = activated, name = "Practice of " + email, street = "1 Main St", city = "Springfield", state = "IL", zip = "62701" };
            pdc.Accounts.InsertOnSubmit(account);
            pdc.SubmitChanges();
            return account;
        }
    }

    /// <summary>A professional of the category with its location.</summary>
    public static int Professional(string email, int category, double latitude, double longitude)
    {
        var account = Account(email, provider: true);
        using (var pdc = new PetDataContext())
        {
            // lastname holds the email, so a professional's full name reads Pat followed by the
            // email.
            var professional = new Professional { firstname = "Pat", lastname = email, accountid = account.id, email = email };
            pdc.Professionals.InsertOnSubmit(professional);
            pdc.AccountTypes.InsertOnSubmit(new AccountType { accountid = account.id, typeid = category });
            // The geography call below needs the professional's id, so the rows are submitted
            // first.
            pdc.SubmitChanges();
            new Geocode().SetProfessionalGeography(professional.id, new LatLong { latitude = latitude, longitude = longitude });
            return professional.id;
        }
    }

    /// <summary>A visit reason, with the professional's duration for it when one is given.</summary>
    public static int Reason(int professionalid, string name, int? duration)
    {
        using (var pdc = new PetDataContext())
        {
            var reason = new VisitReason { typeid = 1, name = name };
            pdc.VisitReasons.InsertOnSubmit(reason);
            // This first submit gives the reason its id for the duration row. With no duration,
            // the second submit has nothing to write.
            pdc.SubmitChanges();
            if (duration.HasValue) pdc.ReasonDurations.InsertOnSubmit(new ReasonDuration { professionalid = professionalid, reasonid = reason.id, duration = duration });
            pdc.SubmitChanges();
            return reason.id;
        }
    }

    public static string Json(object o) { return new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(o); }

    /// <summary>The messages in the mail folder addressed to an address.</summary>
    public static string[] Mails(string to)
    {
        // Matches either a To: header carrying the bare address or the address in angle brackets.
        return System.IO.Directory.GetFiles(Site.MailFolder, "*.eml").Select(System.IO.File.ReadAllText).Where(m => m.Contains("To: " + to) || m.Contains("<" + to + ">")).ToArray();
    }

    public static int Slot(int professionalid, DateTime start, bool locked = false)
    {
        using (var pdc = new PetDataContext())
        {
            // Each slot runs 30 minutes from start. eventid comes from the start's ticks, so slots
            // with the same start share one.
            var slot = new AvailableTime { professionalid = professionalid, start = start, finish = start.AddMinutes(30), eventid = "event-" + start.Ticks, updated = DateTime.Now, locked = locked };
            pdc.AvailableTimes.InsertOnSubmit(slot);
            pdc.SubmitChanges();
            return slot.id;
        }
    }
}

public static class Owner
{
    /// <summary>An activated owner account, logged in through the site.</summary>
    public static Browser LoggedIn(string email, out int id)
    {
        id = Seed.Account(email).id;
        var browser = new Browser();
        // Logs in with secret, the password every seeded account gets.
        Xunit.Assert.True(browser.Login(email, "secret")["success"]);
        return browser;
    }
}
