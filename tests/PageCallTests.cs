/*
 * Calls PetService directly on rows written by Seed, covering the reads and writes the site's
 * pages make: professional lookups with their calendars, the reason filter, bookings, stored
 * images and rating labels. The collection attribute shares the Site fixture, so the data starts
 * fresh once for the whole collection. Each test that needs rows makes its own category, accounts
 * and slots, which keeps its results apart from the other tests.
 */
using System;
using System.Drawing;
using System.Linq;
using Xunit;

/// <summary>PetService's public calls that the site's pages make, through the program's own classes.</summary>
[Collection("site")]
public class PageCallTests
{
    [Fact]
    public void ProfessionalIsReadWithCategoryAndFreeSlots()
    {
        int category = Seed.Category("Reader");
        int professional = Seed.Professional("reader@example.com", category, 39.78, -89.65);
        var tomorrow = DateTime.Today.AddDays(1);
        Seed.Slot(professional, tomorrow.AddHours(9));
        // The locked 10:00 slot is the case the assertions below tell apart.
        Seed.Slot(professional, tomorrow.AddHours(10), locked: true);
        var item = new PetService().GetProfessional(professional, category).Single();
        Assert.Equal("Reader", item.category);
        Assert.Equal(39.78, item.latitude, 6);
        // calendar[1] holds tomorrow's slots. Only the free 9:00 slot is listed, and the locked
        // one is left out.
        Assert.Equal(new[] { tomorrow.AddHours(9) }, item.calendar[1].AvailableTimes.Select(a => a.start));
        // Over the same day, GetProfessionalCalendar is expected to count both slots, locked one
        // included, giving 2.
        Assert.Equal(2, new PetService().GetProfessionalCalendar(professional, tomorrow, tomorrow.AddDays(1))[0].AvailableTimes.Length);
    }

    [Fact]
    public void ReasonFilterKeepsStartsWithEnoughFreeTime()
    {
        int category = Seed.Category("Reasons");
        int able = Seed.Professional("able@example.com", category, 40, -89);
        int without = Seed.Professional("without@example.com", category, 40, -89);
        // Only the professional able gets a 60-minute duration for this reason, and without has
        // none.
        int reason = Seed.Reason(able, "Visit", 60);
        var day = DateTime.Today.AddDays(2);
        // Each professional gets 30-minute slots at 9:00, 9:30 and 11:00 on the same day.
        foreach (var p in new[] { able, without })
        {
            Seed.Slot(p, day.AddHours(9));
            Seed.Slot(p, day.AddHours(9.5));
            Seed.Slot(p, day.AddHours(11));
        }
        var service = new PetService();
        var kept = service.GetProfessionalCalendarAvailableForReason(service.GetProfessionalsByCategory(category), reason);
        Assert.Equal(able, kept.Single().id);
        // A 60-minute reason needs two back-to-back slots. 9:00 is followed by 9:30 and is kept.
        // 9:30 has no 10:00 after it, and 11:00 stands alone, so only 9:00 remains. without drops
        // out because it has no duration.
        Assert.Equal(new[] { day.AddHours(9) }, kept[0].calendar.SelectMany(d => d.AvailableTimes).Select(a => a.start));
    }

    [Fact]
    public void PageBookingsAreActiveAndRecordANewClient()
    {
        int professional = Seed.Professional("pagebook@example.com", Seed.Category("PageBook"), 40, -89);
        int owner = Seed.Account("pagebook-owner@example.com").id;
        int reason = Seed.Reason(professional, "Visit", 30);
        var day = new DateTime(2030, 8, 5);
        int first = Seed.Slot(professional, day.AddHours(9)), second = Seed.Slot(professional, day.AddHours(10));
        var service = new PetService();
        Assert.True(service.BookAppointments(first, owner, new[] { reason }, "Dog", "", "Rex", "9", "M", "Lab", "calm", null, true).success);
        Assert.True(service.BookAppointments_new(second, owner, new[] { reason }, "Dog", "", "Rex", "9", "M", "Lab", "calm", null, false).success);
        // Booking the second slot again fails, since the booking just before already took it.
        Assert.False(service.BookAppointments_new(second, owner, new[] { reason }, "Dog", "", "Rex", "9", "M", "Lab", "calm", null, false).success);
        using (var pdc = new PetDataContext())
        {
            var booked = pdc.Appointments.Where(a => a.accountid == owner).OrderBy(a => a.start).ToList();
            // Ordered by start, the newclient values are expected to be true then false, matching
            // the last argument of each call.
            Assert.Equal(new bool?[] { true, false }, booked.Select(a => a.newclient));
            Assert.All(booked, a => Assert.True(a.active));
            // Two bookings by the same owner leave a single professional-client link.
            Assert.Equal(1, pdc.ProfessionalsClients.Count(c => c.professionalid == professional && c.accountid == owner));
        }
        Assert.Equal(2, service.GetAppointments(owner).Length);
    }

    [Fact]
    public void SpecialsImageIsCreatedReplacedAndCleared()
    {
        int professional = Seed.Professional("specials@example.com", Seed.Category("Specials"), 40, -89);
        var service = new PetService();
        using (var pdc = new PetDataContext())
        {
            // The Specials type field is added with typeid 1 when absent, before any specials
            // image is written.
            if (!pdc.TypeFields.Any(t => t.name == "Specials")) pdc.TypeFields.InsertOnSubmit(new TypeField { typeid = 1, name = "Specials" });
            pdc.SubmitChanges();
        }
        service.EditSpecialsImage(professional, Images.Png(600, 300));
        // A 600x300 picture is stored halved at 300x150, while the 100x200 one below is stored
        // unchanged.
        Assert.Equal(new Size(300, 150), Images.SizeOf(service.GetSpecialsImage(professional, false)));
        service.EditSpecialsImage(professional, Images.Png(100, 200));
        Assert.Equal(new Size(100, 200), Images.SizeOf(service.GetSpecialsImage(professional, false)));
        // The small form of 100x200 keeps the ratio: 55 high gives 27.5 wide, which comes out as
        // 27.
        Assert.Equal(new Size(27, 55), Images.SizeOf(service.GetSpecialsImage(professional, true)));
        service.EditSpecialsImage(professional, null);
        // Editing with null clears the image, so the read gives null.
        Assert.Null(service.GetSpecialsImage(professional, false));
    }

    [Fact]
    public void ProfessionalThumbnailIsResizedIntoItsBox()
    {
        int professional = Seed.Professional("thumb@example.com", Seed.Category("Thumb"), 40, -89);
        var service = new PetService();
        // Before any image is stored, the thumbnail read gives null.
        Assert.Null(service.GetProfessionalThumbnailImage(professional, true));
        service.EditProfessionalImage(professional, Images.Png(200, 100));
        // 200x100 shrinks to 126x63 for the small form, keeping its 2:1 ratio. The full form stays
        // at 200x100.
        Assert.Equal(new Size(126, 63), Images.SizeOf(service.GetProfessionalThumbnailImage(professional, true)));
        Assert.Equal(new Size(200, 100), Images.SizeOf(service.GetProfessionalThumbnailImage(professional, false)));
    }

    [Fact]
    public void RatingsReadAsWords()
    {
        var service = new PetService();
        // Scores 5 down to 1 map to words, and 0 maps to Not rated.
        Assert.Equal(new[] { "Highly Recommended", "Probably", "Maybe", "Probably not", "Never!", "Not rated" }, new[] { 5, 4, 3, 2, 1, 0 }.Select(service.getRatingRecommend));
        // On the waiting-time scale, 5 and 1 are the ends, and 6, outside the scale, reads as Not
        // rated.
        Assert.Equal(new[] { "Right Away", "More than two hours", "Not rated" }, new[] { 5, 1, 6 }.Select(service.getRatingWaitingtime));
    }
}
