using System;
using System.Data.Linq;
using System.Data.SqlClient;
using System.Linq;
using Xunit;

/// <summary>The data jobs through PetDataContext and Geocode, against the SQL Server stand-in.</summary>
[Collection("site")]
public class DataTests
{
    [Fact]
    public void InsertedAccountGetsItsIdentity()
    {
        var first = Seed.Account("first@example.com");
        var second = Seed.Account("second@example.com");
        Assert.True(first.id > 0);
        Assert.Equal(first.id + 1, second.id);
        using (var pdc = new PetDataContext())
            Assert.Equal("second@example.com", pdc.Accounts.Single(a => a.id == second.id).email);
    }

    [Fact]
    public void StaleUpdateOfASlotIsAConflict()
    {
        int slot = Seed.Slot(Seed.Professional("lock@example.com", Seed.Category("Lock"), 40, -89), new DateTime(2030, 1, 7, 9, 0, 0));
        using (var first = new PetDataContext())
        using (var second = new PetDataContext())
        {
            var mine = first.AvailableTimes.Single(a => a.id == slot);
            var theirs = second.AvailableTimes.Single(a => a.id == slot);
            mine.locked = true;
            first.SubmitChanges();
            theirs.eventid = "moved";
            Assert.Throws<ChangeConflictException>(() => second.SubmitChanges());
        }
        using (var pdc = new PetDataContext())
        {
            var row = pdc.AvailableTimes.Single(a => a.id == slot);
            Assert.True(row.locked);
            Assert.StartsWith("event-", row.eventid);
        }
    }

    [Fact]
    public void DeletedRowsAreGone()
    {
        int professional = Seed.Professional("delete@example.com", Seed.Category("Delete"), 40, -89);
        Seed.Slot(professional, new DateTime(2030, 2, 1, 9, 0, 0));
        Seed.Slot(professional, new DateTime(2030, 2, 1, 9, 30, 0));
        using (var pdc = new PetDataContext())
        {
            pdc.AvailableTimes.DeleteAllOnSubmit(pdc.AvailableTimes.Where(a => a.professionalid == professional));
            pdc.SubmitChanges();
        }
        using (var pdc = new PetDataContext())
            Assert.Equal(0, pdc.AvailableTimes.Count(a => a.professionalid == professional));
    }

    [Fact]
    public void GeographyIsInsertedThenUpdated()
    {
        int professional = Seed.Professional("move@example.com", Seed.Category("Move"), 40.5, -88.5);
        var geocode = new Geocode();
        Assert.Equal(40.5, geocode.GetProfessionalLocation(professional).latitude, 6);
        geocode.SetProfessionalGeography(professional, new LatLong { latitude = 41.25, longitude = -87.75 });
        var moved = geocode.GetProfessionalLocation(professional);
        Assert.Equal(41.25, moved.latitude, 6);
        Assert.Equal(-87.75, moved.longitude, 6);
        Assert.Single(geocode.GetFeaturedProfessionals(), r => r.id == professional);
    }

    [Fact]
    public void DuplicateClientIsAKeyViolation()
    {
        int professional = Seed.Professional("client@example.com", Seed.Category("Client"), 40, -89);
        int owner = Seed.Account("owner@example.com").id;
        using (var pdc = new PetDataContext())
        {
            pdc.ProfessionalsClients.InsertOnSubmit(new ProfessionalsClient { professionalid = professional, accountid = owner });
            pdc.SubmitChanges();
        }
        using (var pdc = new PetDataContext())
        {
            pdc.ProfessionalsClients.InsertOnSubmit(new ProfessionalsClient { professionalid = professional, accountid = owner });
            Assert.Equal(2627, Assert.Throws<SqlException>(() => pdc.SubmitChanges()).Number);
        }
    }
}
