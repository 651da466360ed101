/*
 * Account-facing web service methods that delete pet records, cancel appointments, store reviews
 * and send mail. Each method first requires the session value "petlog", which holds the logged-in
 * account's id, and then limits its database lookups to rows owned by that account. Every method
 * opens its own PetDataContext and commits with one SubmitChanges call. Failures inside the try
 * blocks come back to the caller as "Error : " plus the exception message, not as service faults.
 * The mail methods build HTML bodies and send them through a default SmtpClient, which reads its
 * host settings from the application configuration.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Net.Mail;
using System.Web.Script.Serialization;

public partial class userprofileservice : System.Web.Services.WebService
{

    [WebMethod(EnableSession = true)]
    public string deleterecord(string recordid)
    {
        // A non-numeric id throws here, before the login check and outside the try, so it is not
        // turned into an error string.
        int _recordid = Int32.Parse(recordid);
        if (Session["petlog"] == null)
        {
            return "Please login first";
        }
        try
        {
            using (PetDataContext _dc = new PetDataContext())
            {
                // The owner check goes through the record's pet: Pet.userid must equal the session
                // account id. First() throws when nothing matches, so a missing record and someone
                // else's record both return "Error : " with the exception text.
                PetRecord _r = _dc.PetRecords.Where(p => p.recordid == _recordid && p.Pet.userid == int.Parse(Session["petlog"].ToString())).First();
                _dc.PetRecords.DeleteOnSubmit(_r);
                // The link row and the Record share the same id value, and both deletions go out
                // together in the SubmitChanges below.
                Record _rec = _dc.Records.Where(p => p.id == _recordid).First();
                _dc.Records.DeleteOnSubmit(_rec);
                _dc.SubmitChanges();
            }
        }
        catch (Exception e)
        {
            return "Error : " + e.Message;
        }
        return "Record deleted";
    }

    [WebMethod(EnableSession = true)]
    public string deleteclientpetrecord(string recordid)
    {
        int _recordid = Int32.Parse(recordid);
        if (Session["petlog"] == null)
        {
            return "Please login first";
        }
        try
        {
            using (PetDataContext _dc = new PetDataContext())
            {
                PetRecord _r;
                // The record may have no pet link, so a failed lookup is ignored and the Record
                // itself is still deleted. When a link exists, only the first matching PetRecord
                // is removed.
                try
                {
                    _r = _dc.PetRecords.Where(p => p.recordid == _recordid).First();
                    _dc.PetRecords.DeleteOnSubmit(_r);
                }
                catch (Exception)
                {
                }
                // A record that is linked to a pet is deleted only for the pet's owner.
                Record _rec = _dc.Records.Where(p => p.id == _recordid && p.PetRecords.All(pr => pr.Pet.userid == int.Parse(Session["petlog"].ToString()))).First();
                _dc.Records.DeleteOnSubmit(_rec);
                _dc.SubmitChanges();
            }
        }
        catch (Exception e)
        {
            return "Error : " + e.Message;
        }
        return "Record deleted";
    }

    [WebMethod(EnableSession = true)]
    public string cancelappointment(string appid)
    {
        int _appid = Int32.Parse(appid);
        if (Session["petlog"] == null)
        {
            return "Please login first";
        }
        try
        {
            using (PetDataContext _dc = new PetDataContext())
            {
                // The appointment must belong to the session account. Cancelling only sets active
                // to false, and the row is kept.
                Appointment appointment = _dc.Appointments.Where(a => a.id == _appid && a.accountid == int.Parse(Session["petlog"].ToString())).First();
                appointment.active = false;

                _dc.SubmitChanges();
            }
        }
        catch (Exception e)
        {
            return "Error : " + e.Message;
        }

        return "Appointment Canceled.";
    }

    [WebMethod(EnableSession = true)]
    public string sendprofreview(string appid, string comment, string ratingrecommend, string ratingwaittime, string usemyname)
    {
        int _appid = Int32.Parse(appid);
        if (Session["petlog"] == null)
        {
            return "Please login first";
        }
        try
        {
            using (PetDataContext _dc = new PetDataContext())
            {
                ProfessionalReview _prof = new ProfessionalReview();
                _prof.RatingRecommend = Int32.Parse(ratingrecommend);
                _prof.RatingWaitTime = Int32.Parse(ratingwaittime);
                _prof.comment = comment;
                // This lookup checks ownership. Its id always equals _appid, but First() throws
                // when the appointment belongs to another account, so no review is stored.
                _prof.appointmentid = _dc.Appointments.Where(a => a.id == _appid && a.accountid == int.Parse(Session["petlog"].ToString())).First().id;
                // Boolean.Parse accepts "true" or "false" in any case, and any other value throws
                // into the catch.
                _prof.useUserName = Boolean.Parse(usemyname);
                _prof.occurred = DateTime.Now;

                _dc.ProfessionalReviews.InsertOnSubmit(_prof);
                _dc.SubmitChanges();
            }
        }
        catch (Exception e)
        {
            return "Error: " + e.Message;
        }

        return "Review submitted.";
    }

    [WebMethod(EnableSession = true)]
    public string sendemail(string items)
    {

        if (Session["petlog"] == null)
        {
            return "Please login first";
        }
        JavaScriptSerializer serializer = new JavaScriptSerializer();
        // A JSON object deserializes to a string-keyed dictionary. The indexers below throw if a
        // key such as "ddl_reciever" is missing.
        dynamic d = serializer.Deserialize<object>(items);
        PetDataContext _dc = new PetDataContext();
        // The account fields are loaded here, so they are still readable after the context is
        // disposed a few lines down.
        Account _a = _dc.Accounts.Where(ac => ac.id == int.Parse(Session["petlog"].ToString())).First();
        string reciever = d["ddl_reciever"].ToString();
        // The receiver must exactly match a stored professional's email. The result is read now
        // because the context is closed before sending.
        bool toProfessional = _dc.Professionals.Any(p => p.email == reciever);
        _dc.Dispose();

        SmtpClient client = new SmtpClient();
        MailAddress from = new MailAddress("info@vetbooking.example", "VetBooking");

        // Because the body is sent as HTML, both the sender details and the message text are
        // HTML-encoded. The subject goes in separately as plain text.
        string _message = HttpUtility.HtmlEncode(_a.firstname + " " + _a.lastname + " (email: " + _a.email + ", phone: " + _a.phone + ")") + "<br/>Message: <p>" + HttpUtility.HtmlEncode(d["emailmessage"].ToString()) + "</p>";

        try
        {
            // Messages go to the site's professionals only.
            if (!toProfessional)
            {
                return "Error : The receiver is not a professional.";
            }
            // An address string that is not a valid email makes the MailAddress constructor throw,
            // and the catch returns that as an error string.
            MailAddress to = new MailAddress(reciever);
            MailMessage message = new MailMessage(from, to);
            //Bcc - admin email
            message.Bcc.Add(new MailAddress("admin@vetbooking.example"));
            message.Bcc.Add(new MailAddress("developer@mail.example"));
            message.Subject = d["txt_subject"].ToString();
            message.IsBodyHtml = true; //to make message body as html  
            message.Body = _message;
            client.Send(message);
        }
        catch (Exception e)
        {
            return "Error : " + e.Message;
        }

        return "Email sent..";
    }

    [WebMethod(EnableSession = true)]
    public string sharepetphotos(string petid, string profid)
    {
        if (Session["petlog"] == null)
        {
            return "Please login first";
        }
        try
        {
            int _petid = Int32.Parse(petid);
            int _profid = Int32.Parse(profid);
            using (PetDataContext _dc = new PetDataContext())
            {
                // The account is loaded for the names in the mail and for the ownership filter on
                // the pet below.
                Account account = _dc.Accounts.Where(ac => ac.id == int.Parse(Session["petlog"].ToString())).First();
                Professional professional = _dc.Professionals.Where(p => p.id == _profid).First();
                // The pet must belong to the session account. The professional, by contrast, can
                // be any id that exists.
                Pet pet = _dc.Pets.Where(p => p.id == _petid && p.userid == account.id).First();

                string photosList = "";
                photosList += "<ul>";

                foreach (var p in pet.PetPhotos)
                {
                    photosList += "<li> <img src='" + Context.Request.Url.AbsoluteUri.Replace(Context.Request.Url.AbsolutePath, string.Empty)
                        + "/attachmenthandler.ashx?id=" + p.Photo.id + "' alt='" + p.Photo.filename
                        + "' /> </li>";
                }
                // A pet with no photos still gets mailed, with an empty "<ul></ul>" list.
                photosList += "</ul>";

                string body = "Dear " + professional.firstname + " " + professional.lastname + ",<br/> " + account.firstname + " " + account.lastname + " has shared the following photos with you : <br/>" + photosList + " <br/>  Sincerely,<br/> VetBooking.example";
                SmtpClient client = new SmtpClient();
                MailAddress from = new MailAddress("info@vetbooking.example", "VetBooking");
                MailAddress to = new MailAddress(professional.email);

                MailMessage message = new MailMessage(from, to);
                //Bcc - admin email
                message.Bcc.Add(new MailAddress("admin@vetbooking.example"));
                message.Bcc.Add(new MailAddress("developer@mail.example"));
                message.Subject = "Sharing pet photos";
                message.IsBodyHtml = true; //to make message body as html  
                message.Body = body;
                client.Send(message);

            }
        }
        catch (Exception e)
        {
            return "Error : " + e.Message;
        }

        return "Email sent..";
    }
}
