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
            return type.id;
        }
    }

    public static Account Account(string email, bool provider = false, bool activated = true)
    {
        using (var pdc = new PetDataContext())
        {
            var account = new Account { email = email, password = "secret", firstname = "Ann", lastname = "Lee", phone = "555-0100",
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
            var professional = new Professional { firstname = "Pat", lastname = email, accountid = account.id, email = email };
            pdc.Professionals.InsertOnSubmit(professional);
            pdc.AccountTypes.InsertOnSubmit(new AccountType { accountid = account.id, typeid = category });
            pdc.SubmitChanges();
            new Geocode().SetProfessionalGeography(professional.id, new LatLong { latitude = latitude, longitude = longitude });
            return professional.id;
        }
    }

    public static int Slot(int professionalid, DateTime start, bool locked = false)
    {
        using (var pdc = new PetDataContext())
        {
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
        Xunit.Assert.True(browser.Login(email, "secret")["success"]);
        return browser;
    }
}
