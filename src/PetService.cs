/*
 * Finds pet-care professionals, shows their open slots for the coming week, registers and signs in
 * accounts, books appointments and stores images. Search methods get ResultItem arrays from
 * Geocode or a raw SQL query and pass them through PrepareItems, which fills in each item's
 * account, categories, fields, practices, visit reasons, seven-day open calendar and small photo.
 * Booking starts at a chosen slot and walks forward in 30-minute AvailableTime slots, locks as
 * many as the reason's duration needs and records the appointment. Each method opens its own
 * PetDataContext, so calls share no database state. Login state is kept in the ASP.NET session,
 * the forms-authentication cookie and Membership, whose user name is the account id.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Data;

using System.ServiceModel;

using System.Security.Cryptography;

using System.Net.Mail;
using System.Data.SqlClient;
using Google.GData.Client;
using Google.GData.Extensions.MediaRss;
using System.Web.Security;
using System.IO;
using System.Data.Linq;

using System.Drawing;

using Google.GData.Calendar;
using Google.GData.Extensions;
using System.Text.RegularExpressions;

/// <summary>
/// The class has no fields, so one instance can serve any number of calls; all state is read from
/// the database, the session or Membership on each call.
/// </summary>
public class PetService : IPetService
{
    /// <summary>
    /// Type here is the element type of pdc.Types, the entity class, not System.Type.
    /// </summary>
    public Type[] GetCategories()
    {

        using (PetDataContext pdc = new PetDataContext())
        {
            // ToArray runs the query before the context is disposed at the end of the using block.
            return pdc.Types.ToArray();
        }

    }

    public ResultItem[] GetProfessionalsByCategory(int catid)
    {

        Geocode g = new Geocode();

        // Geocode picks the professionals in the category; PrepareItems then fills in the rest of
        // each item.
        return PrepareItems(g.GetProfessionalsByCategory(catid).ToArray());
    }

    /// <summary>
    /// Fills the extra fields of every item in place and returns the same array. Each item's id
    /// must be a professional id, because First throws when none matches. The calendar, fields and
    /// image come from helper methods that open their own contexts, so each item costs several
    /// database round trips.
    /// </summary>
    private ResultItem[] PrepareItems(ResultItem[] items)
    {
        using (PetDataContext pdc = new PetDataContext())
        {
            foreach (ResultItem r in items)
            {

                // The account that owns the professional supplies accountid and the category list.
                Account account = pdc.Professionals.First(o => o.id == r.id).Account;

                // Category names are joined with commas, e.g. two account types named Grooming and
                // Boarding give "Grooming,Boarding".
                string category = string.Join(",", account.AccountTypes.Select(at => at.Type.name).ToArray());
                r.accountid = account.id;
                r.category = category;
                // Open slots for seven days: the end is exclusive, so the range runs from today
                // through today plus six.
                r.calendar = GetProfessionalCalendarAvailable(r.id, DateTime.Today.Date, DateTime.Today.Date.AddDays(7));

                r.fields = GetFields(r.id);
                r.practices = (from p in pdc.ProfessionalPractices where p.professionalid == r.id select p.AreasPractice.name).ToArray();
                // Reason ids are read first and then used in a Contains filter, which LINQ to SQL
                // sends as an IN list.
                int[] reasonids = (from or in pdc.ProfessionalReasons where or.professionalid == r.id select or.reasonid).ToArray();

                r.reasons = (from vr in pdc.VisitReasons where reasonids.Contains(vr.id) select new VisitReasonInfo { id = vr.id, name = vr.name }).ToArray();

                // true asks for the 55 by 55 version of the stored photo.
                r.image = GetProfessionalImage(r.id, true);
            }
            return items;
        }
    }


    /// <summary>
    /// Each custom field of the professional, with its type name, text and optional image.
    /// </summary>
    private ProfessionalFieldData[] GetFields(Int32 professionalid)
    {

        using (PetDataContext pdc = new PetDataContext())
        {
        // The projection runs inside the context, so the TypeField name is read before the context
        // is disposed.
        return (from f in pdc.ProfessionalFields where f.professionalid == professionalid
                select new ProfessionalFieldData
                {
                    name = f.TypeField.name,
                    contents = f.contents,
                    image = f.image


                }).ToArray();
        }
    }


    /// <summary>
    /// Returns an empty array, not null, when the address can't be geocoded; otherwise it returns
    /// the nearest professionals in the category, prepared like every search result.
    /// </summary>
    public ResultItem[] GetClosestProfessionalsFromAddress(string address, int catid)
    {
        ResultItem[] items = new ResultItem[0];
        LatLong ll = new LatLong();
        if (new Geocode().GetGeography(address, out ll))
        {
            // A second Geocode instance does the search with the coordinates found by the first.
            items = PrepareItems(new Geocode().GetClosestProfessionals(ll, catid).ToArray());
        }

        return items;
    }
    

    /// <summary>
    /// Skips geocoding and searches directly around the given coordinates.
    /// </summary>
    public ResultItem[] GetClosestProfessionalsFromLatLong(Double lat, Double longg, int catid)
    {
        LatLong ll = new LatLong(){latitude=lat, longitude=longg};
        
        return PrepareItems(new Geocode().GetClosestProfessionals(ll,catid).ToArray());
    }

    /// <summary>
    /// Returns whatever GetGeography writes to ll; its success flag is ignored.
    /// </summary>
    public LatLong GetAddressLocation(string address)
    {
        LatLong ll = null;
        new Geocode().GetGeography(address, out ll);
        return ll;
    }

    /// <summary>
    /// Builds one ResultItem per row joining professionals, their locations and owning accounts.
    /// Because of the inner join with locations, a professional with no location row yields an
    /// empty array, and one with several location rows yields one item per row.
    /// </summary>
    public ResultItem[] GetProfessional(int professionalID,int catid)
    {
        using (PetDataContext pdc = new PetDataContext())
        {
            // SqlCommand needs an open connection; the context's own connection is opened so that
            // Translate can read from it.
            pdc.Connection.Open();
            // The address is street, city, state and zip joined by spaces, and Lat and Long are
            // read from the location column's spatial value. Column aliases must match ResultItem
            // member names for Translate to map them.
            SqlCommand cmd = new SqlCommand("SELECT professionals.id, accounts.name, professionals.firstname, professionals.lastname, accounts.street+' '+accounts.city+' '+accounts.state+' '+accounts.zip as address, locations.location.Lat as latitude, locations.location.Long as longitude FROM professionals INNER JOIN locations ON locations.professionalid = professionals.id INNER JOIN accounts ON professionals.accountid = accounts.id  where professionalid = @professionalid", (SqlConnection)pdc.Connection);
            cmd.Parameters.AddWithValue("@professionalid", professionalID);
            // Translate maps each reader row to a ResultItem by column name; ToArray below reads
            // every row while the connection is still open.
            var result = pdc.Translate<ResultItem>(cmd.ExecuteReader());
            return PrepareItems(result.ToArray());
        }

    }



    /// <summary>
    /// Keyed HMAC-SHA256 of Value, with the key taken from the ActivationKey app setting, returned
    /// as 64 lowercase hex characters, two per hash byte. CreateLogin uses it to tie the activation
    /// link to an account id.
    /// </summary>
    public String HashString(String Value)
    {
        var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(ConfigurationManager.AppSettings["ActivationKey"]));
        // Value is turned into bytes as ASCII, so any non-ASCII character becomes a question mark
        // before hashing.
        byte[] data = System.Text.Encoding.ASCII.GetBytes(Value);
        data = hmac.ComputeHash(data);
        String ret = "";
        // Appends each byte as two hex digits, e.g. 0x0A becomes "0a"; the x2 format already gives
        // lowercase.
        for (int i = 0; i < data.Length; i++)
            ret += data[i].ToString("x2").ToLower();
        return ret;
    }

    /// <summary>
    /// The stored form of a password: a random salt (16 base64 characters) and its PBKDF2 hash (32). Given the stored
    /// value, it hashes with that value's salt, so a password matches when the result equals the stored value.
    /// </summary>
    public static string HashPassword(string password, string stored = null)
    {
        // 12 salt bytes encode to exactly 16 base64 characters with no padding, and 24 hash bytes
        // encode to 32, so a stored value is always 48 characters long.
        byte[] salt = new byte[12];
        // Only a 48-character stored value supplies a salt. Null or any other length gets a fresh
        // random salt, so the result can't equal such a stored value.
        if (stored != null && stored.Length == 48) salt = Convert.FromBase64String(stored.Substring(0, 16));
        else new RNGCryptoServiceProvider().GetBytes(salt);
        // 10000 is the PBKDF2 iteration count. Changing it, or either byte count, makes every
        // existing stored password stop matching.
        return Convert.ToBase64String(salt) + Convert.ToBase64String(new Rfc2898DeriveBytes(password, salt, 10000).GetBytes(24));
    }

    /// <summary>
    /// Registers an unactivated account, emails an activation link and a welcome message, and
    /// creates a matching Membership user. It returns only errormsg, with no success, when the
    /// email fails the pattern or when the email or phone is already taken.
    /// </summary>
    public LoginCreateResult CreateLogin(string email, string password, string firstname, string lastname, string phone, bool isprovider)
    {
        LoginCreateResult result = new LoginCreateResult();

        // IsMatch looks for the pattern anywhere in the string, so email must contain a matching
        // part rather than consist of one.
        if (!new Regex("\\w+([-+.']\\w+)*@\\w+([-.]\\w+)*\\.\\w+([-.]\\w+)*").IsMatch(email))
        {
            result.errormsg = "Invalid email!";
            return result;
        }
 
            using (PetDataContext pdc = new PetDataContext())
            {
                // An equal email or an equal phone on any account counts as an existing user.
                if (pdc.Accounts.Where(u => u.email == email).Count() > 0 || pdc.Accounts.Where(u => u.phone == phone).Count() > 0)
                {
                    result.errormsg = "User exists! Did you forget your password?";
                    return result;
                }

                Account a = new Account();
                a.email = email;
                a.password = HashPassword(password);
                a.firstname = firstname;
                a.lastname = lastname;
                a.phone = phone;
                a.provider = isprovider;
                // New accounts start unactivated, and Login refuses them until activated is set.
                a.activated = false;

                pdc.Accounts.InsertOnSubmit(a);
                // Submitting first gives the account its id, which the activation hash, the link
                // and the Membership user name all need.
                pdc.SubmitChanges();

                //Send confirmation email

                SmtpClient SmtpServer = new SmtpClient();
                MailAddress FromEmail = new MailAddress("info@melneria.example", "MelneRia");

                // The link carries the id together with an HMAC of that id plus a fixed suffix, so
                // the hash in the link is bound to that one id.
                string passwordenc = HashString(a.id + "_MelneRia");

                string activationLink = "http://melneria.example/activate.aspx?id=" + a.id + "&hash=" + passwordenc;

                // Both templates are read from the emails folder under the application root; a
                // missing file throws here, before the mail try block.
                string inviteTemplate = File.ReadAllText(System.Web.Hosting.HostingEnvironment.ApplicationPhysicalPath + "\\emails\\invite_template.html");
                // The {link} and {user_name} placeholders are replaced with the activation link
                // and the first name.
                inviteTemplate = inviteTemplate.Replace("{link}", activationLink).Replace("{user_name}", firstname);
                string helloTemplate = File.ReadAllText(System.Web.Hosting.HostingEnvironment.ApplicationPhysicalPath + "\\emails\\hello_template.html");
                helloTemplate = helloTemplate.Replace("{user_name}", firstname);
                //Invite email to user
                try
                {
                    // Any failure while building or sending either message is reported through
                    // Sendemailwithexception and doesn't fail the registration.
                    MailAddress MyToEmail = new MailAddress(a.email);
                    MailMessage inviteMessage = new MailMessage(FromEmail, MyToEmail);

                    inviteMessage.Subject = "Activate your melneria.example account";
                    inviteMessage.IsBodyHtml = true;
                    inviteMessage.Body = inviteTemplate;

                    SmtpServer.Send(inviteMessage);


                    MailAddress ownerEmail = new MailAddress("owner@melneria.example", "Sam Rivers");
                    MailAddress userEmail = new MailAddress(a.email);
                    MailMessage helloMessage = new MailMessage(ownerEmail, userEmail);

                    helloMessage.Subject = "Welcome to MelneRia";
                    helloMessage.IsBodyHtml = true;
                    helloMessage.Body = helloTemplate;

                    SmtpServer.Send(helloMessage);
                }
                catch (Exception ex)
                {
                    userprofileservice.Sendemailwithexception(ex);
                }

                // success is set even when the emails could not be sent.
                result.success = true;
                result.id = a.id;

                // The Membership user name and password are both the account id; isLogged and
                // isLoggedProvider parse this name back to an int.
                Membership.CreateUser(a.id.ToString(), a.id.ToString());
            }
        
        return result;
    }

    /// <summary>
    /// Checks email and password and requires an activated account. On success it sets a 30-minute
    /// forms-authentication cookie naming the account id.
    /// </summary>
    public LoginCreateResult Login(string email, string password)
    {
        LoginCreateResult result = new LoginCreateResult();
        using (PetDataContext pdc = new PetDataContext())
        {
        // The email filter runs in SQL, but the password check runs in memory because HashPassword
        // can't be translated to SQL. Each candidate is hashed with its own stored salt, and the
        // first match wins.
        Account a  = pdc.Accounts.Where(u => u.email == email).AsEnumerable().FirstOrDefault(u => u.password == HashPassword(password, u.password));

        if (a != null)
        {
            // An account that isn't activated gets an error message and no cookie.
            if (a.activated == true)
            {

                result.success = true;
                result.id = a.id;


                int userid = a.id;
                // A non-persistent ticket whose name is the account id and which expires after 30
                // minutes.
                string ticket = FormsAuthentication.Encrypt(new FormsAuthenticationTicket(userid.ToString(), false, 30));
                // The cookie is written as a raw Set-Cookie header on the current web operation's
                // response, marked HttpOnly and valid for the whole site path.
                System.ServiceModel.Web.WebOperationContext.Current.OutgoingResponse.Headers.Add(System.Net.HttpResponseHeader.SetCookie, FormsAuthentication.FormsCookieName + "=" + ticket + "; path=/; HttpOnly");
                MembershipUser membershipUser = Membership.GetUser(userid.ToString());
 
                // An account without a Membership user gets one here, with the id as both name and
                // password.
                if (membershipUser == null)
                {
                    Membership.CreateUser(userid.ToString(), a.id.ToString());

                }
            
            }
            else
            {
                result.errormsg = "The account is not activated!";
            }
        }
        else
        {
            
            // The same message is used for an unknown email and for a wrong password.
            result.errormsg = "The account does not exist!";

        }
        }

        return result;
    }

    /// <summary>
    /// Admin status rests only on an exact, case-sensitive email match.
    /// </summary>
    protected bool isAdmin(string userEmail)
    {
        //Return true if coniditions meet, false otherwise.
        if (userEmail == "admin@melneria.example")
            return true;

        return false;
    }
    /// <summary>
    /// True when the session already holds petlog. Otherwise, when Membership reports a current
    /// user, its name is parsed as an account id, and a non-provider account that isn't the admin
    /// gets petlog and petAdmin stored in the session. Admin and provider accounts return false
    /// here.
    /// </summary>
    public bool isLogged(HttpContext context)
    {
        // The session is checked first, so the database is read only until the session has been
        // filled.
        if (context.Session["petlog"] != null)
        {
            return true;
        }
        else 
        {
            //verify if the cookie was set.
            if (Membership.GetUser() != null)
            {
                //Verify if the user id is found in database
                using (PetDataContext pdc = new PetDataContext())
                {
                    // int.Parse throws if the Membership user name isn't numeric; the names this
                    // service creates are account ids.
                    int userID = int.Parse(Membership.GetUser().UserName);
                    Account acc = pdc.Accounts.FirstOrDefault(u => u.id == userID);
                    if (acc != null && acc.provider == false && !isAdmin(acc.email.Trim()))
                    {
                        context.Session.Add("petlog", acc.id);
                        if (isAdmin(acc.email.Trim()))
                        {
                            context.Session.Add("petAdmin", true);
                        }
                        else
                        {
                            context.Session.Add("petAdmin", false);
                        }
                        return true;
                    }
                }
                
            }
            
        }

        return false;
    }

    /// <summary>
    /// Counterpart of isLogged for providers: an account passes when it is a provider or the admin,
    /// and petlogProvider and petAdmin are then cached in the session. Because the session is
    /// checked first, later changes to the account aren't seen while the session lasts.
    /// </summary>
    public bool isLoggedProvider(HttpContext context)
    {
        if (context.Session["petlogProvider"] != null)
        {
            return true;
        }
        else
        {
            //verify if the cookie was set.
            if (Membership.GetUser() != null)
            {
                //Verify if the user id is found in database
                using (PetDataContext pdc = new PetDataContext())
                {
                    int userID = int.Parse(Membership.GetUser().UserName);
                    Account acc = pdc.Accounts.FirstOrDefault(u => u.id == userID);
                    if (acc != null) { 
                    if (acc.provider == true || isAdmin(acc.email))
                    {
                        context.Session.Add("petlogProvider", acc.id);
                        if (isAdmin(acc.email.Trim()))
                        {
                            context.Session.Add("petAdmin", true);
                        }
                        else
                        {
                            context.Session.Add("petAdmin", false);
                        }
                        return true;
                    }
                    }
                }
                
            }
           
        }

        return false;
    }

    /// <summary>
    /// Maps a rating of 1 to 5 to a recommendation label; 0, negative or larger values give "Not
    /// rated".
    /// </summary>
    public string getRatingRecommend(int rating)
    {
        if (rating == 5)
        {
            return "Highly Recommended";
        }
        else if (rating == 4)
        {
            return "Probably";
        }
        else if (rating == 3)
        {
            return "Maybe";
        }
        else if (rating == 2)
        {
            return "Probably not";
        }
        else if (rating == 1)
        {
            return "Never!";
        }
        return "Not rated";
    }


    /// <summary>
    /// Same scale for waiting time, with 5 the shortest wait; values outside 1 to 5 give "Not
    /// rated".
    /// </summary>
    public string getRatingWaitingtime(int rating)
    {
        if (rating == 5)
        {
            return "Right Away";
        }
        else if (rating == 4)
        {
            return "Less than 30 Minutes";
        }
        else if (rating == 3)
        {
            return "Between 30 and 60 Minutes";
        }
        else if (rating == 2)
        {
            return "More than one hour";
        }
        else if (rating == 1)
        {
            return "More than two hours";
        }
        return "Not rated";
    }
    /// <summary>
    /// Returns one ProfessionalDay per day from start up to but not including finish. Each day
    /// holds that day's AvailableTime rows, locked or not, sorted by start; days without rows keep
    /// an empty array.
    /// </summary>
    public ProfessionalDay[] GetProfessionalCalendar(int professionalid, DateTime start, DateTime finish)
    {
        using (PetDataContext pdc = new PetDataContext())
        {
            List<DateTime> filler = new List<DateTime>();
            // Stepping by whole days keeps start's time of day, e.g. start today at 00:00 and
            // finish seven days later give seven entries.
            for (DateTime d = start; d < finish; d = d.AddDays(1))
            {
                filler.Add(d);
            }

            List<ProfessionalDay> pd = filler.Select(d => new ProfessionalDay { date = d, AvailableTimes = new AvailableTimeInfo[] { } }).ToList<ProfessionalDay>();
            // Only slots lying wholly inside the range are kept, grouped by the calendar date of
            // their start.
            var atbydate = from a in pdc.AvailableTimes where a.professionalid == professionalid && a.start >= start && a.finish <= finish group a by a.start.Date;
            foreach (var g in atbydate)
            {
                // Group keys are midnight dates, so they match a filler entry only when start has
                // no time part; a -1 index would make the indexing below throw. PrepareItems
                // passes DateTime.Today.Date.
                int index = pd.FindIndex(a => a.date == g.Key);

                var sr = from at in g select at.start;
                // Rows sharing a start time collapse to the first of them, e.g. two 9:00 rows give
                // one 9:00 slot.
                var uniquestime = sr.Distinct();

                pd[index].AvailableTimes = (from s in uniquestime select g.First(a => a.start == s)).
                Select(a => new AvailableTimeInfo
                {
                    id = a.id,
                    start = a.start,
                    finish = a.finish,
                    eventid = a.eventid,
                    professionalid = a.professionalid,
                    locked = a.locked,
                    updated = a.updated
                }).ToArray();
                // Slots within each day are returned in ascending start order.
                Array.Sort(pd[index].AvailableTimes, (a, b) => a.start.CompareTo(b.start));
            }

            return pd.ToArray();
        }
    }

    /// <summary>
    /// Same days as GetProfessionalCalendar with only unlocked slots kept; a day whose slots are
    /// all locked stays in the result with an empty array.
    /// </summary>
    public ProfessionalDay[] GetProfessionalCalendarAvailable(int professionalid, DateTime start, DateTime finish)
    {
        return (from o in GetProfessionalCalendar(professionalid, start, finish)
                select new ProfessionalDay
                {
                    date = o.date,
                    AvailableTimes = (from t in o.AvailableTimes where t.locked == false select t).ToArray()
                }).ToArray();
    }

    /// <summary>
    /// Narrows each professional's calendar to the slots where a visit for ReasonID fits and drops
    /// professionals left with none. Items are changed in place, and calendar must already be
    /// filled, as PrepareItems does.
    /// </summary>
    public ResultItem[] GetProfessionalCalendarAvailableForReason(ResultItem[] professionalDays, int ReasonID)
    {


        using (PetDataContext pdc = new PetDataContext())
        {
            foreach (var ResultItemProfessionalDay in professionalDays)
            {
                var reason = pdc.ReasonDurations.FirstOrDefault(r => r.professionalid == ResultItemProfessionalDay.id && r.reasonid == ReasonID);
                // A professional with no duration set for this reason can't be booked for it, so
                // its calendar is cleared and the final filter removes the item.
                if (reason == null)
                {
                    ResultItemProfessionalDay.calendar = null;
                    continue;
                }
                // A duration of 30 minutes or less fits in one slot, so every open slot is kept.
                // duration.Value throws if the column is null.
                if (reason.duration.Value <= 30)
                {
                    continue;
                }

                var duration = reason.duration.Value;

                //get for each day, only available times that are "duration" long (in minutes)
                ResultItemProfessionalDay.calendar = ResultItemProfessionalDay.calendar.Where(c => c.AvailableTimes.Count() > 0).ToArray();
                // Days with no slots are dropped first. A slot is then kept only if a slot starts
                // at every 30-minute step up to duration: e.g. for 60 minutes with slots at 9:00,
                // 9:30 and 10:30, 9:00 stays, while 9:30 and 10:30 go because nothing starts at
                // 10:00 or 11:00.
                foreach (var ResultItemProfessionalCalendarDay in ResultItemProfessionalDay.calendar)
                {
                    foreach (var availableTime in ResultItemProfessionalCalendarDay.AvailableTimes)
                    {
                        // Steps of 30 minutes up to but not including duration, e.g. 45 minutes
                        // checks offsets 0 and 30.
                        for (int m = 0; m < duration; m += 30)
                        {
                            // Offset 0 finds the slot itself; later offsets look for the following
                            // unlocked slots in the same day's current array.
                            var consecutiveTime = ResultItemProfessionalCalendarDay.AvailableTimes.FirstOrDefault(at => !at.locked && at.start == availableTime.start.AddMinutes(m));

                            if (consecutiveTime == null)
                            {
                                // The foreach still walks the array it started with, so replacing
                                // the property here doesn't disturb the loop.
                                ResultItemProfessionalCalendarDay.AvailableTimes = ResultItemProfessionalCalendarDay.AvailableTimes.Where(a => a.id != availableTime.id).ToArray();
                                break;
                            }
                        }

                    }
                }
            }
        }
      
        // Keeps only professionals whose calendar isn't null and has at least one day with a slot,
        // which also removes those cleared above.
        professionalDays = professionalDays.Where(r=>r.calendar!=null && r.calendar.Count() > 0).Where(p => p.calendar.Where(a => a.AvailableTimes.Count() > 0).Count() > 0).ToArray();
        return professionalDays;
    }

    /// <summary>
    /// Parses a comma-separated list of reason ids and books through the int[] overload. An empty
    /// string gives an empty array, which makes reasonids[0] throw inside that overload's try, so
    /// the caller gets the generic error. Int32.Parse throws here, outside any try, on a
    /// non-numeric entry.
    /// </summary>
    public BookingResult BookAppointments(int avtimeid, int loginid, string reasonids, string petType, string specialInstruction, string petName,
        string petWeight, string petGender, string breed, string temperament, DateTime? dob)
    {
        int[] items = new int[] { };

        if (reasonids != "")
        {
            string[] itemsSplit = reasonids.Split(new char[] { ',' });

            items = (from s in itemsSplit
                     select Int32.Parse(s)).ToArray();
        }

        return BookAppointments(avtimeid, loginid, items, petType, specialInstruction, petName, petWeight, petGender, breed, temperament, dob);
    }

    /// <summary>
    /// Books the visit that starts at slot avtimeid for account loginid. Only the first reason id
    /// is used; its duration for the slot's professional sets how many consecutive 30-minute slots
    /// must be free, and all of them get locked. Failures inside the try give success false, "Error
    /// booking!" and an exception email.
    /// </summary>
    public BookingResult BookAppointments(int avtimeid, int loginid, int[] reasonids, string petType, string specialInstruction, string petName,
                                            string petWeight, string petGender, string breed, string temperament, DateTime? dob)
    {
        BookingResult book = new BookingResult();
        try
        {

            using (PetDataContext pdc = new PetDataContext())
            {

                // First throws when no slot has this id, and the outer catch turns that into the
                // generic error.
                var basetime = pdc.AvailableTimes.Where(avt => avt.id == avtimeid).First();

                List<AvailableTime> avtimes = new List<AvailableTime>();

                int reasonid = reasonids[0];
                var reasonDurationInfo = pdc.ReasonDurations.FirstOrDefault(rd => rd.professionalid == basetime.professionalid && rd.reasonid == reasonid);

                if (reasonDurationInfo == null)
                {
                    book.success = false;
                    book.errormsg = "Error booking: Professional has not set a duration for this type of reason.";
                    return book;
                }

                int duration = reasonDurationInfo.duration.Value;
                // E.g. a base slot at 9:00 with duration 60 needs unlocked slots of the same
                // professional at 9:00 and 9:30; a duration of 45 needs the same two.
                for (int m = 0; m < duration; m += 30)
                {
                    // Each lookup queries the database, so a slot locked by another booking since
                    // the calendar was shown is refused.
                    var at = pdc.AvailableTimes.FirstOrDefault(p => p.professionalid == basetime.professionalid && p.locked == false && p.start == basetime.start.AddMinutes(m));
                    if (at == null)
                    {
                        book.success = false;

                        // Names the first missing half hour, e.g. 9:30 to 10:00 when only the 9:30
                        // slot is taken.
                        book.errormsg = "Cannot find an open appointment slot between " + basetime.start.AddMinutes(m).ToShortTimeString() + " and " + basetime.start.AddMinutes(m + 30).ToShortTimeString();
                        return book;
                    }
                    avtimes.Add(at);
                }

                Appointment app = new Appointment ();
                app.professionalid = basetime.professionalid;
                app.start = basetime.start;
                // finish is start plus the full duration, even when the duration isn't a multiple
                // of 30.
                app.finish = basetime.start.AddMinutes(duration);
                app.accountid = loginid;

                // The reason's name is copied into the appointment as text; First throws if the id
                // has no VisitReason row.
                app.reason = pdc.VisitReasons.First(vr => vr.id == reasonid).name;

                app.petName = petName;
                app.PetWeight = petWeight;
                app.PetGender = petGender;
                app.Breed = breed;
                app.PetTemperament = temperament;
                app.PetDoB = dob;
                // A client counts as new when no ProfessionalsClient row links this professional
                // and account yet.
                app.newclient = !pdc.ProfessionalsClients.Any(pc => pc.professionalid == basetime.professionalid && pc.accountid == loginid);
                app.active = true;

                // An empty string leaves petType unset.
                if (petType != "")
                {
                    app.petType = petType;
                }
                if (specialInstruction != "")
                {
                    app.specialInstruction = specialInstruction;
                }
                pdc.Appointments.InsertOnSubmit(app);

                foreach (AvailableTime at in avtimes)
                {
                    at.locked = true;
                }

                // One submit saves the appointment and the slot locks together and assigns app.id,
                // which the rows added next need.
                pdc.SubmitChanges();


                pdc.AppReasons.InsertOnSubmit(new AppReason { appid = app.id, reasonid = reasonid });
                pdc.SubmitChanges();

                // Only the base slot is linked to the appointment; the other locked slots aren't
                // recorded in this table.
                pdc.BookedAppointments.InsertOnSubmit(new BookedAppointment { AppointmentId = app.id, AvailableTimeId = basetime.id });
                pdc.SubmitChanges();

                try
                {
                    // Any failure adding the professional-client link is ignored, so the booking
                    // still reports success.
                    var prof_client = new ProfessionalsClient { professionalid = basetime.professionalid, accountid = loginid };
                    pdc.ProfessionalsClients.InsertOnSubmit(prof_client);
                    pdc.SubmitChanges();
                }
                catch
                { }

                book.success = true;
            }
        }
        catch (Exception ex)
        {
            book.success = false;
            book.errormsg = "Error booking!";
            userprofileservice.Sendemailwithexception(ex);
        }

        return book;
    }


     
    /// <summary>
    /// Same steps as the overload above, except that newclient comes from isnewclient instead of
    /// being looked up.
    /// </summary>
    public BookingResult BookAppointments(int avtimeid, int loginid, int[] reasonids, string petType, string specialInstruction, string petName,
                                            string petWeight, string petGender, string breed, string temperament, DateTime? dob, bool isnewclient)
    {
        BookingResult book = new BookingResult();
        try
        {

            using (PetDataContext pdc = new PetDataContext())
            {


                var basetime = pdc.AvailableTimes.Where(avt => avt.id == avtimeid).First();

                List<AvailableTime> avtimes = new List<AvailableTime>();

                int reasonid = reasonids[0];
                var reasonDurationInfo = pdc.ReasonDurations.FirstOrDefault(rd => rd.professionalid == basetime.professionalid && rd.reasonid == reasonid);

                if (reasonDurationInfo == null)
                {
                    book.success = false;
                    book.errormsg = "Error booking: Professional has not set a duration for this type of reason.";
                    return book;
                }

                int duration = reasonDurationInfo.duration.Value;
                for (int m = 0; m < duration; m += 30)
                {
                    var at = pdc.AvailableTimes.FirstOrDefault(p => p.professionalid == basetime.professionalid && p.locked == false && p.start == basetime.start.AddMinutes(m));
                    if (at == null)
                    {
                        book.success = false;

                        book.errormsg = "Cannot find an open appointment slot between " + basetime.start.AddMinutes(m).ToShortTimeString() + " and " + basetime.start.AddMinutes(m + 30).ToShortTimeString();
                        return book;
                    }
                    avtimes.Add(at);
                }

                Appointment app = new Appointment();
                app.professionalid = basetime.professionalid;
                app.start = basetime.start;
                app.finish = basetime.start.AddMinutes(duration);
                app.accountid = loginid;

                app.reason = pdc.VisitReasons.First(vr => vr.id == reasonid).name;

                app.petName = petName;
                app.PetWeight = petWeight;
                app.PetGender = petGender;
                app.Breed = breed;
                app.PetTemperament = temperament;
                app.PetDoB = dob;
                // The caller decides whether the visit counts as a new client.
                app.newclient = isnewclient;
                app.active = true;

                if (petType != "")
                {
                    app.petType = petType;
                }
                if (specialInstruction != "")
                {
                    app.specialInstruction = specialInstruction;
                }
                pdc.Appointments.InsertOnSubmit(app);

                foreach (AvailableTime at in avtimes)
                {
                    at.locked = true;
                }

                // The appointment and the slot locks are saved in one submit, which assigns app.id
                // for the link rows.
                pdc.SubmitChanges();


                pdc.AppReasons.InsertOnSubmit(new AppReason { appid = app.id, reasonid = reasonid });
                pdc.SubmitChanges();

                pdc.BookedAppointments.InsertOnSubmit(new BookedAppointment { AppointmentId = app.id, AvailableTimeId = basetime.id });
                pdc.SubmitChanges();

                try
                {
                    var prof_client = new ProfessionalsClient { professionalid = basetime.professionalid, accountid = loginid };
                    pdc.ProfessionalsClients.InsertOnSubmit(prof_client);
                    pdc.SubmitChanges();
                }
                catch
                { }

                book.success = true;
            }
        }
        catch (Exception ex)
        {
            book.success = false;
            book.errormsg = "Error booking!";
            userprofileservice.Sendemailwithexception(ex);
        }

        return book;
    }



    /// <summary>
    /// Same steps as the overload that takes isnewclient, with newclient also taken from that
    /// argument.
    /// </summary>
    public BookingResult BookAppointments_new(int avtimeid, int loginid, int[] reasonids, string petType, string specialInstruction, string petName,
                                            string petWeight, string petGender, string breed, string temperament, DateTime? dob, bool isnewclient)
    {
        BookingResult book = new BookingResult();
        try
        {

            using (PetDataContext pdc = new PetDataContext())
            {


                var basetime = pdc.AvailableTimes.Where(avt => avt.id == avtimeid).First();

                List<AvailableTime> avtimes = new List<AvailableTime>();

                int reasonid = reasonids[0];
                var reasonDurationInfo = pdc.ReasonDurations.FirstOrDefault(rd => rd.professionalid == basetime.professionalid && rd.reasonid == reasonid);

                if (reasonDurationInfo == null)
                {
                    book.success = false;
                    book.errormsg = "Error booking: Professional has not set a duration for this type of reason.";
                    return book;
                }

                int duration = reasonDurationInfo.duration.Value;
                for (int m = 0; m < duration; m += 30)
                {
                    var at = pdc.AvailableTimes.FirstOrDefault(p => p.professionalid == basetime.professionalid && p.locked == false && p.start == basetime.start.AddMinutes(m));
                    if (at == null)
                    {
                        book.success = false;

                        book.errormsg = "Cannot find an open appointment slot between " + basetime.start.AddMinutes(m).ToShortTimeString() + " and " + basetime.start.AddMinutes(m + 30).ToShortTimeString();
                        return book;
                    }
                    avtimes.Add(at);
                }

                Appointment app = new Appointment();
                app.professionalid = basetime.professionalid;
                app.start = basetime.start;
                app.finish = basetime.start.AddMinutes(duration);
                app.accountid = loginid;

                app.reason = pdc.VisitReasons.First(vr => vr.id == reasonid).name;

                app.petName = petName;
                app.PetWeight = petWeight;
                app.PetGender = petGender;
                app.Breed = breed;
                app.PetTemperament = temperament;
                app.PetDoB = dob;
                // As in the overload above, newclient is whatever the caller passed.
                app.newclient = (isnewclient);
                app.active = true;

                if (petType != "")
                {
                    app.petType = petType;
                }
                if (specialInstruction != "")
                {
                    app.specialInstruction = specialInstruction;
                }
                pdc.Appointments.InsertOnSubmit(app);

                foreach (AvailableTime at in avtimes)
                {
                    at.locked = true;
                }

                pdc.SubmitChanges();


                pdc.AppReasons.InsertOnSubmit(new AppReason { appid = app.id, reasonid = reasonid });
                pdc.SubmitChanges();

                pdc.BookedAppointments.InsertOnSubmit(new BookedAppointment { AppointmentId = app.id, AvailableTimeId = basetime.id });
                pdc.SubmitChanges();

                try
                {
                    var prof_client = new ProfessionalsClient { professionalid = basetime.professionalid, accountid = loginid };
                    pdc.ProfessionalsClients.InsertOnSubmit(prof_client);
                    pdc.SubmitChanges();
                }
                catch
                { }

                book.success = true;
            }
        }
        catch (Exception ex)
        {
            book.success = false;
            book.errormsg = "Error booking!";
            userprofileservice.Sendemailwithexception(ex);
        }

        return book;
    }

    /// <summary>
    /// Replaces the professional's stored photo with the upload passed through
    /// ResizeBitmapDontEnlarge at 300 by 300, or clears it when imagebinary is null. First throws
    /// for an unknown professional id, and Image.FromStream throws on bytes that aren't an image.
    /// </summary>
    public void EditProfessionalImage(int professionalid, byte[] imagebinary)
    {

        using (PetDataContext pdc = new PetDataContext())
        {
            Professional prof = pdc.Professionals.Where(o => o.id == professionalid).First();
            if (imagebinary != null){
            // The decoded image and the resized bitmap are both disposed once the blob is made.
            using (Image img = Image.FromStream(new MemoryStream(imagebinary)))
            using (Bitmap resized = ImageHelper.ResizeBitmapDontEnlarge(img, 300, 300))
                prof.image = ImageHelper.BitmapToBlob(resized);
            }
            else
            {
                prof.image = null;
            }
            pdc.SubmitChanges();
        }
    }

    // True for the extensions of the image formats (".png", ".JPG", ...), so an upload is saved only under an image's name.
    private static bool IsImageExtension(string extension)
    {
        // Each decoder lists patterns such as "*.JPG;*.JPEG". Appending ";" lets the last pattern
        // match too, and both sides are lowercased, so ".jpg" is found as "*.jpg;".
        return System.Drawing.Imaging.ImageCodecInfo.GetImageDecoders().Any(c => (c.FilenameExtension + ";").ToLower().Contains("*" + extension.ToLower() + ";"));
    }

    /// <summary>
    /// Saves a large copy and a thumbnail of the upload in the ProfessionalImageFolder and returns
    /// their file names, large first. Returns null when there's no image data or when the content
    /// type or extension isn't an image's.
    /// </summary>
    public List<string> AddProfessionalImage(int professionalid, HttpPostedFile file, byte[] imagebinary)
    {

        using (PetDataContext pdc = new PetDataContext())
        {
            Professional prof = pdc.Professionals.Where(o => o.id == professionalid).First();
            if (imagebinary != null)
            {
                Image img = Image.FromStream(new MemoryStream(imagebinary));
                // Both copies are made from the decoded upload with limits of 1300 by 800 and 55
                // by 55, then decoded again for saving.
                Binary largeImage = ImageHelper.BitmapToBlob(ImageHelper.ResizeBitmapDontEnlarge(img, 1300, 800));
                Binary smallImage = ImageHelper.BitmapToBlob(ImageHelper.ResizeBitmapDontEnlarge(img, 55, 55));

                Image largeimg = Image.FromStream(new MemoryStream(largeImage.ToArray()));
                Image thumbimg = Image.FromStream(new MemoryStream(smallImage.ToArray()));
                
                string path = System.Web.HttpContext.Current.Server.MapPath("../" + ConfigurationManager.AppSettings["ProfessionalImageFolder"]);

                string filename = file.FileName;
                // FileName may carry a full client path; only the part after the last backslash is
                // kept, e.g. "C:\pics\dog.png" becomes "dog.png".
                int i = filename.LastIndexOf("\\");
                if (filename.IndexOf("\\") != -1)
                {
                    filename = filename.Substring(i + 1, filename.Length - i - 1);
                }

                string filepath = path + filename;             

                var filename_ext = System.IO.Path.GetExtension(filepath);                
                var filename_noext = filename.Substring(0,filename.LastIndexOf(filename_ext));

                var smallfilename = filename_noext + "_thumb" + filename_ext;

                // If the name is taken, numbers are tried from 1 upward: dog.png, then dog_1.png
                // with dog_1_thumb.png, then dog_2.png, and so on. Only the large file's name is
                // checked for a collision.
                int filenamecnt = 1;
                while (File.Exists(filepath))
                {
                    filename = filename_noext + "_" + filenamecnt + filename_ext;
                    smallfilename = filename_noext + "_" + filenamecnt + "_thumb" + filename_ext;
                    filepath = path + filename;                    
                    filenamecnt++;
                }

                // Files are written only when the content type contains "image/" and the extension
                // belongs to an installed image decoder; otherwise nothing is saved and null is
                // returned.
                if (file.ContentType.ToLower().IndexOf("image/") != -1 && IsImageExtension(filename_ext))
                {
                    // Path.GetFileName keeps only the final name part before it is joined to the
                    // folder.
                    largeimg.Save(path + Path.GetFileName(filename));
                    thumbimg.Save(path + Path.GetFileName(smallfilename));

                    return new List<string>() { filename, smallfilename };
                }
            }

            return null;
        }
    }

   /// <summary>
   /// Saves the decoded upload unresized in the ProfessionalCoverUploadOriginalsFolder under a name
   /// that doesn't collide and returns that name. Returns null when there's no data or the type or
   /// extension isn't an image's. Naming follows AddProfessionalImage, without a thumbnail.
   /// </summary>
   public string UploadCoverPhoto(HttpPostedFile file, byte[] imagebinary)
   
    {
        using (PetDataContext pdc = new PetDataContext())
        {
            if (imagebinary != null)
            {
                Image img = Image.FromStream(new MemoryStream(imagebinary));

                string path = System.Web.HttpContext.Current.Server.MapPath("../" + ConfigurationManager.AppSettings["ProfessionalCoverUploadOriginalsFolder"]);

                string filename = file.FileName;
                int i = filename.LastIndexOf("\\");
                if (filename.IndexOf("\\") != -1)
                {
                    filename = filename.Substring(i + 1, filename.Length - i - 1);
                }

                string filepath = path + filename;

                var filename_ext = System.IO.Path.GetExtension(filepath);
                var filename_noext = filename.Substring(0, filename.LastIndexOf(filename_ext));

                int filenamecnt = 1;
                // E.g. cover.jpg already present gives cover_1.jpg, then cover_2.jpg, until a free
                // name is found.
                while (File.Exists(filepath))
                {
                    filename = filename_noext + "_" + filenamecnt + filename_ext;
                    filepath = path + filename;
                    filenamecnt++;
                }

                if (file.ContentType.ToLower().IndexOf("image/") != -1 && IsImageExtension(filename_ext))
                {
                    img.Save(path + Path.GetFileName(filename));

                    return filename;
                }
            }

            return null;
        }
    }


    /// <summary>
    /// Same steps as AddProfessionalImage, writing to the PracticeImageHappyCustomersFolder with a
    /// thumbnail limit of 80 by 63.
    /// </summary>
    public List<string> AddHappyCustomersImage(int professionalid, HttpPostedFile file, byte[] imagebinary)
    {

        using (PetDataContext pdc = new PetDataContext())
        {
            Professional prof = pdc.Professionals.Where(o => o.id == professionalid).First();
            if (imagebinary != null)
            {
                Image img = Image.FromStream(new MemoryStream(imagebinary));
                Binary largeImage = ImageHelper.BitmapToBlob(ImageHelper.ResizeBitmapDontEnlarge(img, 1300, 800));
                Binary smallImage = ImageHelper.BitmapToBlob(ImageHelper.ResizeBitmapDontEnlarge(img, 80, 63));

                Image largeimg = Image.FromStream(new MemoryStream(largeImage.ToArray()));
                Image thumbimg = Image.FromStream(new MemoryStream(smallImage.ToArray()));
                
                string path = System.Web.HttpContext.Current.Server.MapPath("../" + ConfigurationManager.AppSettings["PracticeImageHappyCustomersFolder"]);

                string filename = file.FileName;
                int i = filename.LastIndexOf("\\");
                if (filename.IndexOf("\\") != -1)
                {
                    filename = filename.Substring(i + 1, filename.Length - i - 1);
                }

                string filepath = path + filename;             

                var filename_ext = System.IO.Path.GetExtension(filepath);                
                var filename_noext = filename.Substring(0,filename.LastIndexOf(filename_ext));

                var smallfilename = filename_noext + "_thumb" + filename_ext;

                int filenamecnt = 1;
                while (File.Exists(filepath))
                {
                    filename = filename_noext + "_" + filenamecnt + filename_ext;
                    smallfilename = filename_noext + "_" + filenamecnt + "_thumb" + filename_ext;
                    filepath = path + filename;                    
                    filenamecnt++;
                }


                if (file.ContentType.ToLower().IndexOf("image/") != -1 && IsImageExtension(filename_ext))
                {
                    largeimg.Save(path + Path.GetFileName(filename));
                    thumbimg.Save(path + Path.GetFileName(smallfilename));

                    return new List<string>() { filename, smallfilename };
                }
            }

            return null;
        }
    }


    /// <summary>
    /// Returns the stored photo bytes, or a 55 by 55 ResizeBitmap version when getSmallImage is
    /// true, and null when the professional has no photo.
    /// </summary>
    public byte[] GetProfessionalImage(int professionalid, Boolean getSmallImage) {

        using (PetDataContext pdc = new PetDataContext())
        {
        Professional prof = pdc.Professionals.FirstOrDefault(o => o.id == professionalid);
        if (prof.image != null)
        {
            if (getSmallImage)
            {
                Image img = Image.FromStream(new MemoryStream(prof.image.ToArray()));
                Binary smallImage = ImageHelper.BitmapToBlob(ImageHelper.ResizeBitmap(img, 55, 55));
                return smallImage.ToArray();
            }

            return prof.image.ToArray();
        }

        return null;
        }
    }

    /// <summary>
    /// Same as GetProfessionalImage, with a 126 by 172 thumbnail.
    /// </summary>
    public byte[] GetProfessionalThumbnailImage(int professionalid, Boolean getThumbnailImage)
    {

        using (PetDataContext pdc = new PetDataContext())
        {
            Professional prof = pdc.Professionals.FirstOrDefault(o => o.id == professionalid);
            if (prof.image != null)
            {
                if (getThumbnailImage)
                {
                    Image img = Image.FromStream(new MemoryStream(prof.image.ToArray()));
                    Binary smallImage = ImageHelper.BitmapToBlob(ImageHelper.ResizeBitmap(img, 126, 172));
                    return smallImage.ToArray();
                }

                return prof.image.ToArray();
            }

            return null;
        }
    }

    /// <summary>
    /// Reads the file named in this account's PracticeImage row from the PracticeImageFolder and
    /// returns it re-encoded by BitmapToBlob, resized to 100 by 100 when getSmallImage is true.
    /// Returns null when the account has no PracticeImage row.
    /// </summary>
    public byte[] GetPracticeImage(int practiceid, Boolean getSmallImage, HttpContext context)
    {

        using (PetDataContext pdc = new PetDataContext())
        {
            PracticeImage prac = pdc.PracticeImages.FirstOrDefault(o => o.accountid == practiceid);
            if (prac != null)
            {
                if (getSmallImage)
                {
                    // The loaded image and its bitmap copy are disposed before returning.
                    using (System.Drawing.Image image_file = new ImageHelper().ImageFromFile(context.Server.MapPath("~/" + ConfigurationManager.AppSettings["PracticeImageFolder"] + prac.imageURL)))
                    using (System.Drawing.Bitmap image_bitmap = new System.Drawing.Bitmap(image_file))
                    {
                        Binary smallImage = ImageHelper.BitmapToBlob(ImageHelper.ResizeBitmap(image_bitmap, 100, 100));
                        return smallImage.ToArray();
                    }
                }
                else
                {
                    using (System.Drawing.Image image_file = new ImageHelper().ImageFromFile(context.Server.MapPath("~/" + ConfigurationManager.AppSettings["PracticeImageFolder"] + prac.imageURL)))
                    using (System.Drawing.Bitmap image_bitmap = new System.Drawing.Bitmap(image_file))
                    {
                        Binary image_temp_binary = ImageHelper.BitmapToBlob(image_bitmap);
                        return image_temp_binary.ToArray();
                    }
                }
            }

            return null;
        }
    }

    /// <summary>
    /// Like GetPracticeImage with a 211 by 100 thumbnail; only the thumbnail path turns a failure,
    /// such as a missing file, into null.
    /// </summary>
    public byte[] GetPracticeThumbnailImage(int practiceid, Boolean getThumbnailImage, HttpContext context)
    {

        using (PetDataContext pdc = new PetDataContext())
        {
            PracticeImage prac = pdc.PracticeImages.FirstOrDefault(o => o.accountid == practiceid);
            if (prac != null)
            {
                if (getThumbnailImage)
                {

                    try
                    {
                        System.Drawing.Bitmap image_bitmap = new System.Drawing.Bitmap(new ImageHelper().ImageFromFile(context.Server.MapPath("~/" + ConfigurationManager.AppSettings["PracticeImageFolder"] + prac.imageURL)));


                        Binary smallImage = ImageHelper.BitmapToBlob(ImageHelper.ResizeBitmap(image_bitmap,211,100));
                        return smallImage.ToArray();
                    }
                    catch
                    {
                        return null; 
                    }
                }
                else
                {
                    System.Drawing.Bitmap image_bitmap = new System.Drawing.Bitmap(new ImageHelper().ImageFromFile(context.Server.MapPath("~/" + ConfigurationManager.AppSettings["PracticeImageFolder"] + prac.imageURL)));
                    
                    Binary image_temp_binary = ImageHelper.BitmapToBlob(image_bitmap);
                    return image_temp_binary.ToArray();
                }

            }

            return null;
        }
    }


    /// <summary>
    /// Replaces this account's practice image file and row, or deletes the row when imagebinary is
    /// null. The new image goes through ResizeBitmapDontEnlarge at 300 by 300 and is saved by
    /// saveJpeg under the account name with spaces turned into underscores, e.g. "North Clinic"
    /// becomes North_Clinic.jpeg.
    /// </summary>
    public void EditPracticeImage(int practiceid, byte[] imagebinary,HttpContext context)
    {

        using (PetDataContext pdc = new PetDataContext())
        {
            PracticeImage prac = pdc.PracticeImages.Where(o => o.accountid == practiceid).FirstOrDefault();
            if (imagebinary != null)
            {
                Image img = Image.FromStream(new MemoryStream(imagebinary));
                Bitmap output = ImageHelper.ResizeBitmapDontEnlarge(img, 300, 300);

                string src_url = "";
                // The application root, taken through a Uri, is the base that the
                // PracticeImageFolder setting is appended to for both the delete and the save.
                Uri uri_cal = new Uri(context.Server.MapPath("~") + "/");

                if (prac != null)
                {
                    // The file named in the existing row is deleted before the new one is saved.
                    new ImageHelper().deleteFile(prac.imageURL, uri_cal.AbsolutePath + ConfigurationManager.AppSettings["PracticeImageFolder"]);


                    src_url = new ImageHelper().saveJpeg(output, prac.Account.name.Replace(" ", "_") + ".jpeg", uri_cal.AbsolutePath + ConfigurationManager.AppSettings["PracticeImageFolder"], 90);
                }
                else
                {

                    Account acc = pdc.Accounts.FirstOrDefault(o => o.id == practiceid);
                    src_url = new ImageHelper().saveJpeg(output, acc.name.Replace(" ", "_") + ".jpeg", uri_cal.AbsolutePath + ConfigurationManager.AppSettings["PracticeImageFolder"], 90);
                }


                // A first image gets a new row stamped with the current time; an existing row
                // keeps its accountid and occurred and only gets the new URL.
                if (prac == null)
                {
                    prac = new PracticeImage();
                    prac.accountid = practiceid;
                    prac.occurred = DateTime.Now;
                    pdc.PracticeImages.InsertOnSubmit(prac);

                }
                prac.imageURL = src_url;

                //remove session
                String cachekey = "img" + practiceid;
                // Session and cache entries keyed by this practice id are dropped, so later reads
                // don't reuse the previous image.
                String keysession = "image" + practiceid + "small";
                context.Session.Remove(cachekey);
                context.Session.Remove(keysession);
                //remove cache
                context.Cache.Remove("image_" + practiceid + "_true");
                context.Cache.Remove("image_" + practiceid + "_false");
            }
            else
            {
                // Without new data only the row is deleted; this branch touches no file.
                if (prac != null)
                {
                    pdc.PracticeImages.DeleteOnSubmit(prac);
                }
            }
            pdc.SubmitChanges();
        }
    }



    /// <summary>
    /// Sets or clears the image of the professional's field whose type is named "specials" in any
    /// letter case, creating that field with empty contents when it is missing. Nothing happens
    /// when no such type exists.
    /// </summary>
    public void EditSpecialsImage(int professionalid, byte[] imagebinary)
    {

        using (PetDataContext pdc = new PetDataContext())
        {
            Professional prof = pdc.Professionals.Where(o => o.id == professionalid).First();

            TypeField specialsField = pdc.TypeFields.Where(t => t.name.ToLower() == "specials").FirstOrDefault();

            if (specialsField == null)
                return;
            var profField = prof.ProfessionalFields.Where(p => p.TypeField.id == specialsField.id).FirstOrDefault();
            if (profField != null)
            {

                if (imagebinary != null)
                {
                    Image img = Image.FromStream(new MemoryStream(imagebinary));
                    // Stored as the ResizeBitmapDontEnlarge result at 300 by 300.
                    profField.image = ImageHelper.BitmapToBlob(ImageHelper.ResizeBitmapDontEnlarge(img, 300, 300));
                }
                else
                {
                    profField.image = null;
                }
                pdc.SubmitChanges();
            }
            else //new
            {
                profField = new ProfessionalField();

                profField.fieldid = specialsField.id;
                profField.professionalid = prof.id;
                profField.contents = "";
                // A new field created without image data keeps its image unset.
                if (imagebinary != null)
                {
                    Image img = Image.FromStream(new MemoryStream(imagebinary));
                    profField.image = ImageHelper.BitmapToBlob(ImageHelper.ResizeBitmapDontEnlarge(img, 300, 300));
                }

                pdc.ProfessionalFields.InsertOnSubmit(profField);
                pdc.SubmitChanges();
            }
        }
    }

    /// <summary>
    /// Returns the specials field image, or a 55 by 55 ResizeBitmap version when getSmallImage is
    /// true. Returns null when the type, the field or its image is missing; First throws for an
    /// unknown professional id.
    /// </summary>
    public byte[] GetSpecialsImage(int professionalid, Boolean getSmallImage)
    {

        using (PetDataContext pdc = new PetDataContext())
        {
            Professional prof = pdc.Professionals.Where(o => o.id == professionalid).First();

            TypeField specialsField = pdc.TypeFields.Where(t => t.name.ToLower() == "specials").FirstOrDefault();

            if (specialsField == null)
                return null;

            var profField = prof.ProfessionalFields.Where(p => p.TypeField.id == specialsField.id).FirstOrDefault();

            if (profField != null && profField.image != null)
            {
                if (getSmallImage)
                {
                    Image img = Image.FromStream(new MemoryStream(profField.image.ToArray()));
                    Binary smallImage = ImageHelper.BitmapToBlob(ImageHelper.ResizeBitmap(img, 55, 55));
                    return smallImage.ToArray();
                }

                return profField.image.ToArray();
            }

            return null;
        }
    }


    /// <summary>
    /// Lists the account's active appointments with the professional's full name, the practice name
    /// and a comma-joined list of reason names.
    /// </summary>
    public AppointmentInfo[] GetAppointments(int loginid)
    {
        using (PetDataContext pdc = new PetDataContext())
        {
            var appointments = from a in pdc.Appointments
                               where a.accountid == loginid && a.active == true
                               select new AppointmentInfo
                               {
                                   id = a.id,
                                   start = a.start,
                                   finish = a.finish,
                                   professionalid = a.professionalid,
                                   professionalname = a.Professional.firstname + " " + a.Professional.lastname,
                                   practicename = a.Professional.Account.name,
                                   reasonslist = string.Join(",", a.AppReasons.Select(r => r.VisitReason.name).ToArray()),
                                   Professional = a.Professional
                               };
           // ToArray runs the query, including the joined names, before the context is disposed.
           return appointments.ToArray();
               
        }


    }





    // Returns professionals who are featured
    public ResultItem[] GetFeaturedProfessionals()
    {
        // Geocode chooses the featured professionals, and PrepareItems fills them in like any
        // search result.
        Geocode g = new Geocode();
        return PrepareItems(g.GetFeaturedProfessionals().ToArray());
    } //End GetFeaturedProfessionals
    /// <summary>
    /// Geocode's favorite professionals for loginid, prepared like the other search results.
    /// </summary>
    public ResultItem[] GetFavoriteProfessionals(int loginid)
    {
        Geocode g = new Geocode();
        return PrepareItems(g.GetFavoriteProfessionals(loginid).ToArray()); 

    }
}
