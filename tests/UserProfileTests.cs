/*
 * Drives the site end to end over HTTP, as a browser would, and checks the results both in the
 * replies and in the database and mail queue. Each test seeds rows through PetDataContext or the
 * Seed helpers, logs in through Browser or Owner so the session cookie travels with later Call
 * requests, and then compares what PetService.svc, the .aspx pages and attachmenthandler.ashx
 * return. Helper methods insert photos, records and pet types directly and return their new ids,
 * which the pet form then links to a pet. Both classes share the "site" collection, so xUnit runs
 * their tests one after another rather than in parallel.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Web.Script.Serialization;
using Xunit;

/// <summary>Accounts and pet profiles over HTTP, with a cookie jar as a browser would.</summary>
[Collection("site")]
public class UserProfileTests
{
    /// <summary>
    /// Signing up sends two mails that both greet the first name, and exactly one of them holds the
    /// activation link. The account refuses to log in until that link is opened, and a link with
    /// the wrong hash is rejected.
    /// </summary>
    [Fact]
    public void SignUpMailsTheLinkThatActivatesTheAccount()
    {
        var browser = new Browser();
        // CreateLogin is called with a bare HttpClient and no cookie jar, because creating an
        // account needs no session.
        var created = Site.Post(new System.Net.Http.HttpClient(), "PetService.svc/CreateLogin",
            new { email = "mira@example.com", password = "pw1", firstname = "Mira", lastname = "Stone", phone = "555-0111", isprovider = false })["CreateLoginResult"];
        int id = created["id"];
        var mails = Seed.Mails("mira@example.com");
        Assert.Equal(2, mails.Length);
        Assert.All(mails, m => Assert.Contains("Hello Mira,", m));
        // The pattern also accepts "&amp;" because an HTML mail body may encode the ampersand.
        // Single then requires exactly one mail to carry a link, and the replace turns the link
        // back into a plain query string.
        string link = mails.Select(m => System.Text.RegularExpressions.Regex.Match(m, @"activate\.aspx\?id=\d+&(amp;)?hash=[0-9a-f]+").Value).Single(l => l != "").Replace("&amp;", "&");
        // The expected hash comes from PetService.HashString over the account id joined to the
        // fixed suffix, so a new id gives a new link.
        Assert.Equal("activate.aspx?id=" + id + "&hash=" + new PetService().HashString(id + "_MelneRia"), link);
        // Checks that the hash in the link is not the lowercase hex MD5 digest of that same input.
        Assert.DoesNotContain(string.Concat(System.Security.Cryptography.MD5.Create().ComputeHash(System.Text.Encoding.ASCII.GetBytes(id + "_MelneRia")).Select(b => b.ToString("x2"))), link);

        // A made-up hash must leave the account inactive, which the failed login on the next line
        // confirms.
        Assert.Contains("not valid", browser.Get("activate.aspx?id=" + id + "&hash=0123"));
        Assert.Equal("The account is not activated!", browser.Login("mira@example.com", "pw1")["errormsg"]);
        Assert.Contains("is activated", browser.Get(link));
        Assert.True(browser.Login("mira@example.com", "pw1")["success"]);
        // A freshly activated account owns no pets, so getpets returns an empty list.
        Assert.Empty(browser.Call("getpets", new { }));
    }

    /// <summary>
    /// With no session cookie, every listed method answers with the login prompt, whatever its
    /// arguments. The three pet readers at the end answer null instead.
    /// </summary>
    [Fact]
    public void WithoutASessionEachMethodAsksToLogIn()
    {
        var browser = new Browser();
        foreach (var call in new[] {
            Tuple.Create("updateownerprofile", (object)new { items = "{}" }),
            Tuple.Create("updatepetinformation", (object)new { items = "{}" }),
            Tuple.Create("getsavedpetinfo", (object)new { }),
            Tuple.Create("deletephoto", (object)new { photoid = "1" }),
            Tuple.Create("deleterecord", (object)new { recordid = "1" }),
            Tuple.Create("cancelappointment", (object)new { appid = "1" }),
            Tuple.Create("sendprofreview", (object)new { appid = "1", comment = "", ratingrecommend = "5", ratingwaittime = "5", usemyname = "true" }),
            Tuple.Create("sendemail", (object)new { items = "{}" }),
            Tuple.Create("sharepetphotos", (object)new { petid = "1", profid = "1" }),
            Tuple.Create("sharerecords", (object)new { items = "{}" }),
            Tuple.Create("getpetinformation", (object)new { petid = "1" }),
            Tuple.Create("deleteclientpetphoto", (object)new { photoid = "1" }),
            Tuple.Create("deleteclientpetrecord", (object)new { recordid = "1" }) })
            Assert.Equal("Please login first", browser.Call(call.Item1, call.Item2));
        Assert.Null(browser.Call("getpets", new { }));
        Assert.Null(browser.Call("getpetbyid", new { id = "1" }));
        Assert.Null(browser.Call("getfirstpetbyuser", new { }));
    }

    /// <summary>
    /// The profile save writes names, phone and notification flags, but it keeps the existing email
    /// when emailTxt is empty. A wrong old password leaves the password unchanged, and a right one
    /// replaces it.
    /// </summary>
    [Fact]
    public void OwnerProfileIsUpdated()
    {
        int id;
        var browser = Owner.LoggedIn("profile@example.com", out id);
        var profile = new { firstnameTxt = "Ivy", lastnameTxt = "North", emailTxt = "", phoneTxt = "555-0222", emailCheckBox = true, smsTextCheckBox = false, oldPassTxt = "wrong", newPassTxt = "other" };
        Assert.Equal("Successfully saved .. ", browser.Call("updateownerprofile", new { items = Seed.Json(profile) }));
        using (var pdc = new PetDataContext())
        {
            var account = pdc.Accounts.Single(a => a.id == id);
            Assert.Equal(new object[] { "Ivy", "North", "profile@example.com", "555-0222", true, false },
                new object[] { account.firstname, account.lastname, account.email, account.phone, account.notifyemail, account.notifysms });
        }
        Assert.True(new Browser().Login("profile@example.com", "secret")["success"]);
        // Here the old password is correct, so the new one takes effect. Its reply is not
        // asserted.
        browser.Call("updateownerprofile", new { items = Seed.Json(new { firstnameTxt = "", lastnameTxt = "", emailTxt = "", phoneTxt = "", emailCheckBox = true, smsTextCheckBox = false, oldPassTxt = "secret", newPassTxt = "changed" }) });
        using (var pdc = new PetDataContext())
            Assert.NotEqual("changed", pdc.Accounts.Single(a => a.id == id).password);
        Assert.False(new Browser().Login("profile@example.com", "secret")["success"]);
        Assert.True(new Browser().Login("profile@example.com", "changed")["success"]);
    }

    /// <summary>
    /// Inserts a three-byte PNG photo that is not yet linked to any pet. It returns the id the
    /// database assigned during SubmitChanges.
    /// </summary>
    static int Photo(string name)
    {
        using (var pdc = new PetDataContext())
        {
            var photo = new Photo { filename = name, mimetype = "image/png", fileblob = new byte[] { 1, 2, 3 } };
            pdc.Photos.InsertOnSubmit(photo);
            pdc.SubmitChanges();
            return photo.id;
        }
    }

    /// <summary>
    /// Inserts a two-byte PDF record, linked to no pet, and returns its generated id.
    /// </summary>
    static int Record(string name)
    {
        using (var pdc = new PetDataContext())
        {
            var record = new Record { filename = name, mimetype = "application/pdf", fileblob = new byte[] { 4, 5 } };
            pdc.Records.InsertOnSubmit(record);
            pdc.SubmitChanges();
            return record.id;
        }
    }

    /// <summary>
    /// Inserts a "Dog" pet type and returns its id. Each call adds a new row, so tests do not share
    /// types.
    /// </summary>
    static int PetType()
    {
        using (var pdc = new PetDataContext())
        {
            var type = new PetType { pettype = "Dog" };
            pdc.PetTypes.InsertOnSubmit(type);
            pdc.SubmitChanges();
            return type.id;
        }
    }

    /// <summary>
    /// Builds the JSON form that updatepetinformation expects. An empty currentpetid creates a pet,
    /// and a pet id updates that pet. The photo and record arrays become maps from position to id,
    /// so photos [7, 9] give {"0":"7","1":"9"}.
    /// </summary>
    static object PetForm(string currentpetid, string name, int pettype, int[] photos, int[] records)
    {
        return new
        {
            items = Seed.Json(new System.Collections.Generic.Dictionary<string, object> {
                { "currentpetid", currentpetid }, { "txt_petname", name }, { "txt_petdob", "2020-05-01" }, { "ddl_gender", "F" },
                { "ddl_pettype", pettype.ToString() }, { "ddl_breed", "" }, { "txt_immuni", "rabies" }, { "txt_spayed", "yes" },
                { "txt_addanote", "shy" }, { "txt_weight", "12" },
                { "photos", photos.Select((p, i) => new { i, p }).ToDictionary(x => x.i.ToString(), x => (object)x.p.ToString()) },
                { "records", records.Select((r, i) => new { i, r }).ToDictionary(x => x.i.ToString(), x => (object)x.r.ToString()) } })
        };
    }

    /// <summary>
    /// The update adds more.png to the photo kept from the first save, so the pet ends with 2
    /// photos. The empty records array leaves shots.pdf linked, which shows that links accumulate
    /// rather than being replaced.
    /// </summary>
    [Fact]
    public void PetProfileIsSavedUpdatedAndRead()
    {
        int owner;
        var browser = Owner.LoggedIn("pets@example.com", out owner);
        int type = PetType(), photo = Photo("rex.png"), record = Record("shots.pdf");
        Assert.Equal("Successfully saved .. ", browser.Call("updatepetinformation", PetForm("", "Rex", type, new[] { photo }, new[] { record })));
        int pet;
        using (var pdc = new PetDataContext()) pet = pdc.Pets.Single(p => p.userid == owner).id;
        Assert.Equal("Successfully saved .. ", browser.Call("updatepetinformation", PetForm(pet.ToString(), "Rexy", type, new[] { Photo("more.png") }, new int[0])));

        // getpetinformation returns a JSON string, so it is parsed here before indexing. getpets
        // and getpetbyid, by contrast, are indexed directly.
        dynamic info = new JavaScriptSerializer().DeserializeObject(browser.Call("getpetinformation", new { petid = pet.ToString() }));
        Assert.Equal("Rexy", info[0]["petname"]);
        // The birth date "2020-05-01" comes back as month/day/year with a leading space.
        Assert.Equal(" 05/01/2020", info[0]["Dob"]);
        Assert.Equal(2, info[0]["Photos"].Length);
        Assert.Equal("shots.pdf", info[0]["Records"][0]["filename"]);
        dynamic saved = new JavaScriptSerializer().DeserializeObject(browser.Call("getsavedpetinfo", new { }));
        Assert.Equal("Dog", saved[0]["pettype"]);
        dynamic first = new JavaScriptSerializer().DeserializeObject(browser.Call("getfirstpetbyuser", new { }));
        Assert.Equal(pet, first[0]["id"]);
        Assert.Equal("Rexy", browser.Call("getpets", new { })[0]["petname"]);
        Assert.Equal("shy", browser.Call("getpetbyid", new { id = pet.ToString() })["note"]);
        int strangerId;
        var stranger = Owner.LoggedIn("pets-stranger@example.com", out strangerId);
        // Another logged-in owner cannot read this pet: getpetbyid gives null and
        // getpetinformation gives an empty JSON array.
        Assert.Null(stranger.Call("getpetbyid", new { id = pet.ToString() }));
        Assert.Equal("[]", stranger.Call("getpetinformation", new { petid = pet.ToString() }));
    }

    /// <summary>
    /// Only the owner can delete a linked photo or record, and every attempt by a stranger starts
    /// with "Error". The pet's own photo call works only on a linked photo, while the client call
    /// also removes loose ones.
    /// </summary>
    [Fact]
    public void PhotosAndRecordsAreDeleted()
    {
        int owner;
        var browser = Owner.LoggedIn("delete-photos@example.com", out owner);
        int type = PetType(), linkedPhoto = Photo("a.png"), loosePhoto = Photo("b.png"), linkedRecord = Record("a.pdf"), looseRecord = Record("b.pdf");
        browser.Call("updatepetinformation", PetForm("", "Tom", type, new[] { linkedPhoto }, new[] { linkedRecord }));
        int strangerId;
        var stranger = Owner.LoggedIn("delete-stranger@example.com", out strangerId);
        foreach (var call in new[] {
            Tuple.Create("deletephoto", (object)new { photoid = linkedPhoto.ToString() }),
            Tuple.Create("deleteclientpetphoto", (object)new { photoid = linkedPhoto.ToString() }),
            Tuple.Create("deleterecord", (object)new { recordid = linkedRecord.ToString() }),
            Tuple.Create("deleteclientpetrecord", (object)new { recordid = linkedRecord.ToString() }) })
            Assert.StartsWith("Error", stranger.Call(call.Item1, call.Item2));
        Assert.Equal("Photo deleted", browser.Call("deletephoto", new { photoid = linkedPhoto.ToString() }));
        // deletephoto fails for b.png, which was never linked to a pet, and deleteclientpetphoto
        // on the next line removes it.
        Assert.StartsWith("Error : ", browser.Call("deletephoto", new { photoid = loosePhoto.ToString() }));
        Assert.Equal("Photo deleted", browser.Call("deleteclientpetphoto", new { photoid = loosePhoto.ToString() }));
        Assert.Equal("Record deleted", browser.Call("deleterecord", new { recordid = linkedRecord.ToString() }));
        Assert.Equal("Record deleted", browser.Call("deleteclientpetrecord", new { recordid = looseRecord.ToString() }));
        using (var pdc = new PetDataContext())
        {
            Assert.False(pdc.Photos.Any(p => p.id == linkedPhoto || p.id == loosePhoto));
            Assert.False(pdc.Records.Any(r => r.id == linkedRecord || r.id == looseRecord));
            // Deleting a linked photo also removes its pet-photo link row, not only the photo
            // itself.
            Assert.False(pdc.PetPhotos.Any(p => p.photoid == linkedPhoto));
        }
    }

    /// <summary>
    /// The mails sent by sharing carry attachmenthandler.ashx links. Fetching them returns each
    /// file's MIME type, file name and exact bytes.
    /// </summary>
    [Fact]
    public void SharedLinksAnswerTheStoredFiles()
    {
        int owner;
        var browser = Owner.LoggedIn("links@example.com", out owner);
        int professional = Seed.Professional("links-vet@example.com", Seed.Category("Links"), 40, -89);
        int photo = Photo("rex.png"), record = Record("shots.pdf");
        browser.Call("updatepetinformation", PetForm("", "Rex", PetType(), new[] { photo }, new[] { record }));
        int pet;
        using (var pdc = new PetDataContext()) pet = pdc.Pets.Single(p => p.userid == owner).id;
        Assert.Equal("Email sent..", browser.Call("sharepetphotos", new { petid = pet.ToString(), profid = professional.ToString() }));
        Assert.Equal("Email sent..", browser.Call("sharerecords", new { items = Seed.Json(new { petid = pet, profid = professional, records = new { a = record.ToString() } }) }));
        using (var client = new HttpClient())
        {
            // Each tuple holds the text that marks the mail, the expected content type, the file
            // name and the bytes that Photo or Record stored.
            foreach (var shared in new[] { Tuple.Create("Sharing pet photos", "image/png", "rex.png", new byte[] { 1, 2, 3 }), Tuple.Create("Sharing pet documents", "application/pdf", "shots.pdf", new byte[] { 4, 5 }) })
            {
                // The match stops at a single quote because the link sits inside a quoted
                // attribute in the mail body.
                string link = Regex.Match(Seed.Mails("links-vet@example.com").Single(m => m.Contains(shared.Item1)), @"http://[^']+attachmenthandler\.ashx[^']+").Value;
                var response = client.GetAsync(link).Result;
                Assert.Equal(shared.Item2, response.Content.Headers.ContentType.MediaType);
                // The file name in the Content-Disposition header may be quoted, so the quotes are
                // trimmed before comparing.
                Assert.Equal(shared.Item3, response.Content.Headers.ContentDisposition.FileName.Trim('"'));
                Assert.Equal(shared.Item4, response.Content.ReadAsByteArrayAsync().Result);
            }
            // An id one past the record just inserted matches no row, so the handler answers 404.
            Assert.Equal(HttpStatusCode.NotFound, client.GetAsync(Site.Url + "attachmenthandler.ashx?id=" + (record + 1) + "&type=record").Result.StatusCode);
        }
    }
}

/// <summary>
/// Booking and cancelling appointments, and what the owner's actions put in the mail queue.
/// </summary>
[Collection("site")]
public class AppointmentMailTests
{
    /// <summary>A professional with a 30-minute checkup, and an owner who booked its slot through PetService.svc.</summary>
    static int Booked(string name, Browser owner, int ownerId, out int slot, out int professional)
    {
        professional = Seed.Professional(name + "-vet@example.com", Seed.Category(name), 40, -89);
        int reason = Seed.Reason(professional, "Checkup", 30);
        using (var pdc = new PetDataContext())
        {
            // An out parameter cannot be used inside a lambda, so the professional's id is copied
            // to a local first.
            int id = professional;
            pdc.Professionals.Single(p => p.id == id).notifyemail = true;
            pdc.Accounts.Single(a => a.id == ownerId).notifyemail = true;
            pdc.SubmitChanges();
            // Creates an open slot at 09:00 on 6 May 2030 and books it through the
            // BookAppointments endpoint with the checkup reason and the cat's details. This leaves
            // the owner with exactly one appointment, which the final Single relies on.
            slot = Seed.Slot(professional, new DateTime(2030, 5, 6, 9, 0, 0));
            Assert.True(Site.Get("BookAppointments?avtimeid=" + slot + "&loginid=" + ownerId + "&reasonids=" + reason +
                "&petType=Cat&specialInstructionstring=gentle&petName=Tom&petWeight=4&petGender=M&breed=Siamese&temperament=calm&dob=2021-02-03T00:00:00")["success"]);
            return pdc.Appointments.Single(a => a.accountid == ownerId).id;
        }
    }

    /// <summary>
    /// A stranger can neither cancel nor review the appointment, and the list stays unchanged.
    /// After the owner cancels it, the appointment leaves the list but can still be reviewed.
    /// </summary>
    [Fact]
    public void CancelledAppointmentLeavesTheListAndGetsAReview()
    {
        int ownerId, slot, professional;
        var owner = Owner.LoggedIn("cancel@example.com", out ownerId);
        int appointment = Booked("cancel", owner, ownerId, out slot, out professional);
        Assert.Single(Site.Get("GetAppointments?loginid=" + ownerId));
        int strangerId;
        var stranger = Owner.LoggedIn("cancel-stranger@example.com", out strangerId);
        Assert.StartsWith("Error", stranger.Call("cancelappointment", new { appid = appointment.ToString() }));
        Assert.StartsWith("Error", stranger.Call("sendprofreview", new { appid = appointment.ToString(), comment = "Rude", ratingrecommend = "1", ratingwaittime = "1", usemyname = "true" }));
        Assert.Single(Site.Get("GetAppointments?loginid=" + ownerId));
        Assert.Equal("Appointment Canceled.", owner.Call("cancelappointment", new { appid = appointment.ToString() }));
        Assert.Empty(Site.Get("GetAppointments?loginid=" + ownerId));
        Assert.Equal("Review submitted.", owner.Call("sendprofreview", new { appid = appointment.ToString(), comment = "Kind staff", ratingrecommend = "5", ratingwaittime = "4", usemyname = "true" }));
        using (var pdc = new PetDataContext())
        {
            var review = pdc.ProfessionalReviews.Single(r => r.appointmentid == appointment);
            // The rating strings "5" and "4" are stored as numbers, and usemyname "true" becomes a
            // boolean.
            Assert.Equal(new object[] { 5, 4, "Kind staff", true }, new object[] { review.RatingRecommend, review.RatingWaitTime, review.comment, review.useUserName });
        }
    }

    /// <summary>
    /// The confirmations test page mails the owner and the professional once each. The
    /// professional's wording depends on the appointment's newclient value.
    /// </summary>
    [Fact]
    public void BookingConfirmationsAreMailedToOwnerAndProfessional()
    {
        int ownerId, slot, professional;
        var owner = Owner.LoggedIn("confirm@example.com", out ownerId);
        int appointment = Booked("confirm", owner, ownerId, out slot, out professional);
        Assert.Equal("sent", owner.Get("testpages/confirmations.aspx?slot=" + slot).Trim());
        string toOwner = Seed.Mails("confirm@example.com").Single(), toProfessional = Seed.Mails("confirm-vet@example.com").Single();
        Assert.Contains("Hello Ann Lee,", toOwner);
        // The owner's mail joins the slot id and the appointment id with a dash: slot 12 and
        // appointment 34 give "12-34".
        Assert.Contains(slot + "-" + appointment, toOwner);
        Assert.Contains("Tom (Cat, Siamese, M)", toOwner);
        Assert.Contains("Ann Lee is a new customer.", toProfessional);
        Assert.Contains("confirm@example.com", toProfessional);
        // No brace may remain in either mail, so every template placeholder was filled.
        Assert.DoesNotContain("{", toOwner + toProfessional);
        using (var pdc = new PetDataContext())
        {
            // Clearing newclient makes the next run of the page describe the owner as an existing
            // customer.
            pdc.Appointments.Single(a => a.id == appointment).newclient = null;
            pdc.SubmitChanges();
        }
        owner.Get("testpages/confirmations.aspx?slot=" + slot);
        Assert.Contains(Seed.Mails("confirm-vet@example.com"), m => m.Contains("Ann Lee is an existing customer."));
    }

    /// <summary>
    /// Shared photos and records reach the professional, but items from another owner's pet are
    /// refused or left out. sendemail accepts only the address of the professional from the owner's
    /// booking and HTML-encodes the message.
    /// </summary>
    [Fact]
    public void SharedItemsAndMessagesAreMailed()
    {
        int ownerId, slot, professional;
        var owner = Owner.LoggedIn("share@example.com", out ownerId);
        Booked("share", owner, ownerId, out slot, out professional);
        int type;
        using (var pdc = new PetDataContext())
        {
            var petType = new PetType { pettype = "Cat" };
            pdc.PetTypes.InsertOnSubmit(petType);
            var photos = new[] { new Photo { filename = "one.png", mimetype = "image/png", fileblob = new byte[] { 1 } }, new Photo { filename = "two.png", mimetype = "image/png", fileblob = new byte[] { 2 } } };
            var record = new Record { filename = "vaccines.pdf", mimetype = "application/pdf", fileblob = new byte[] { 3 } };
            pdc.Photos.InsertAllOnSubmit(photos);
            pdc.Records.InsertOnSubmit(record);
            pdc.SubmitChanges();
            type = petType.id;
            var pet = new Pet { petname = "Tom", pettypeid = type, gender = "M", userid = ownerId };
            pdc.Pets.InsertOnSubmit(pet);
            pdc.SubmitChanges();
            pdc.PetPhotos.InsertAllOnSubmit(photos.Select(p => new PetPhoto { petid = pet.id, photoid = p.id }));
            pdc.PetRecords.InsertOnSubmit(new PetRecord { petid = pet.id, recordid = record.id });
            // This pet and its record belong to a second account, so the owner's share requests
            // must not be able to reach them.
            var strangerPet = new Pet { petname = "Max", pettypeid = type, gender = "M", userid = Seed.Account("share-stranger@example.com").id };
            var strangerRecord = new Record { filename = "private.pdf", mimetype = "application/pdf", fileblob = new byte[] { 4 } };
            pdc.Pets.InsertOnSubmit(strangerPet);
            pdc.Records.InsertOnSubmit(strangerRecord);
            pdc.SubmitChanges();
            pdc.PetRecords.InsertOnSubmit(new PetRecord { petid = strangerPet.id, recordid = strangerRecord.id });
            pdc.SubmitChanges();

            Assert.Equal("Email sent..", owner.Call("sharepetphotos", new { petid = pet.id.ToString(), profid = professional.ToString() }));
            string photosMail = Seed.Mails("share-vet@example.com").Single(m => m.Contains("Sharing pet photos"));
            Assert.Contains("Dear Pat share-vet@example.com", photosMail);
            // Each photo appears as a handler link with its id, followed by its file name as alt
            // text.
            Assert.All(photos, p => Assert.Contains("attachmenthandler.ashx?id=" + p.id + "' alt='" + p.filename, photosMail));
            Assert.StartsWith("Error", owner.Call("sharepetphotos", new { petid = strangerPet.id.ToString(), profid = professional.ToString() }));
            // The refused share for the stranger's pet sends no second photos mail.
            Assert.Single(Seed.Mails("share-vet@example.com"), m => m.Contains("Sharing pet photos"));

            // The record map mixes the owner's record with the stranger's. The share still
            // succeeds, but only vaccines.pdf appears in the mail.
            Assert.Equal("Email sent..", owner.Call("sharerecords", new { items = Seed.Json(new { petid = pet.id, profid = professional, records = new { a = record.id.ToString(), b = strangerRecord.id.ToString() } }) }));
            string recordsMail = Seed.Mails("share-vet@example.com").Single(m => m.Contains("Sharing pet documents"));
            Assert.Contains("vaccines.pdf", recordsMail);
            Assert.Contains("Ann Lee has shared the following documents", recordsMail);
            Assert.DoesNotContain("private.pdf", recordsMail);
        }
        // An address that belongs to no seeded account is refused, and nothing is queued for it.
        Assert.StartsWith("Error", owner.Call("sendemail", new { items = Seed.Json(new { emailmessage = "Hello", ddl_reciever = "front-desk@example.com", txt_subject = "Question" }) }));
        Assert.Empty(Seed.Mails("front-desk@example.com"));
        Assert.Equal("Email sent..", owner.Call("sendemail", new { items = Seed.Json(new { emailmessage = "Is <b>Tom</b> due?", ddl_reciever = "share-vet@example.com", txt_subject = "Question" }) }));
        string message = Seed.Mails("share-vet@example.com").Single(m => m.Contains("Subject: Question"));
        // Markup in the message is HTML-encoded, so "<b>" arrives as "&lt;b&gt;".
        Assert.Contains("Is &lt;b&gt;Tom&lt;/b&gt; due?", message);
        Assert.Contains("Ann Lee (email: share@example.com", message);
    }
}
