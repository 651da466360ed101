/*
 * Serves one signed-in user's pets as JSON and sends site emails: exception reports to a fixed
 * developer address, and booking notices to a customer and a professional. getfirstpetbyuser reads
 * the user id that the session stores under "petlog" and queries the pet data context.
 * SendBookingConformations loads a booked time slot, fills two HTML templates from the emails
 * folder by text replacement, and sends each message only when the recipient's notify flag is
 * true. Failures in the booking path go to Sendemailwithexception, whose own send errors are
 * swallowed, so reporting never throws back to the caller.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Web.Script.Serialization;
using System.Web.Script.Services;
using System.Net.Mail;

public partial class userprofileservice : System.Web.Services.WebService
{
    /// <summary>
    /// Returns null when no user is signed in and an empty string when the user has no pets.
    /// Otherwise it returns a JSON array of every pet of the user, not only one, each with its type
    /// name, formatted birth date and the ids of its photos and records.
    /// </summary>
    [WebMethod(EnableSession=true)]
    public string getfirstpetbyuser()
    {
        string result = string.Empty;

        if (Session["petlog"] == null)
        {
            return null;

        }
        else
        {
            JavaScriptSerializer js = new JavaScriptSerializer();
           
            using (PetDataContext _context = new PetDataContext())
            {
                // int.Parse throws if the session value is not a whole number, and nothing in this
                // method catches that.
                int _userid = int.Parse(Session["petlog"].ToString());
                // The query is deferred and only runs when Serialize enumerates it, so
                // serialization must happen before the context is disposed at the end of the using
                // block. The format string puts a literal space before the month, so a birth date
                // of 5 March 2015 becomes " 03/05/2015", with the separator taken from the current
                // culture.
                var pets = _context.Pets.Where(p => p.userid == _userid).Select(p => new { p.id, p.petname, p.pettypeid,p.PetType.pettype, dob = string.Format("{0: MM/dd/yyyy}", p.dob), p.gender, p.breedid, p.immunization, p.spayed, p.note, p.weight, Photos = p.PetPhotos.Select(ph => new { ph.photoid}), Records = p.PetRecords.Select(rec => new { rec.recordid }) });


                // A separate count query chooses between the JSON array and the empty string; with
                // zero pets, result keeps its initial empty value.
                if (_context.Pets.Where(p => p.userid == _userid).Count() > 0)
                {
                 
                    result = js.Serialize(pets);
                }
            }

        }
        return result;
    }
    /// <summary>
    /// Mails the exception's message as an HTML heading with its stack trace below it. Both are
    /// HTML-encoded, so any markup in them shows as text.
    /// </summary>
    [WebMethod(EnableSession=true)]
    public static void Sendemailwithexception(System.Exception ex)
    {
        
        // ASP.NET throws a ThreadAbortException with this message when it ends a request early, as
        // Response.End does, so such aborts are not reported. The comparison is exact, so any
        // other wording of the message is still mailed.
        if (ex.Message == "Thread was being aborted."  )
        {
            return;
        }
        else
        {
            // The parameterless SmtpClient takes its host and port from the application's mail
            // settings in configuration.
            SmtpClient smtpClient = new SmtpClient();
                MailAddress from = new MailAddress("info@petvisits.example", "MyPetAppointments");
            string msgbody = "<h3>" + HttpUtility.HtmlEncode(ex.Message) + "</h3><br/><br/>" + HttpUtility.HtmlEncode(ex.StackTrace);
           
                
                    // Any send failure is swallowed, so reporting an error can never raise a new
                    // exception inside the caller's catch block.
                    try
                    {

                       
                            MailAddress to = new MailAddress("developer@petvisits.example");
                            MailMessage msg = new MailMessage(from, to);
                            msg.Subject = "petvisits.example - Errors";
                            msg.IsBodyHtml = true;
                            msg.Body = msgbody;
                            smtpClient.Send(msg);
                        
                    }
                    catch (Exception e)
                    {


                    }
              
        }
    }
    /// <summary>
    /// Builds the same report as the exception overload, for callers that only have the message and
    /// trace as strings.
    /// </summary>
    [WebMethod(EnableSession = true)]
    public static void Sendemailwithexception(string message, string trace)
    {

        if (message == "Thread was being aborted.")
        {
            return;
        }
        else
        {
            SmtpClient smtpClient = new SmtpClient();
            MailAddress from = new MailAddress("info@petvisits.example", "MyPetAppointments");
            string msgbody = "<h3>" + HttpUtility.HtmlEncode(message) + "</h3><br/><br/>" + HttpUtility.HtmlEncode(trace);


            try
            {


                MailAddress to = new MailAddress("developer@petvisits.example");
                MailMessage msg = new MailMessage(from, to);
                msg.Subject = "petvisits.example - Errors";
                msg.IsBodyHtml = true;
                msg.Body = msgbody;
                smtpClient.Send(msg);

            }
            catch (Exception e)
            {


            }

        }
    }
    /// <summary>
    /// Sends a confirmation for time slot appid to the customer and an appointment notice to the
    /// professional. All booking details come from the first entry of the slot's
    /// BookedAppointments.
    /// </summary>
    [WebMethod(EnableSession = true)]
    public static void SendBookingConformations(int appid)
    {
        try  
{
            using (PetDataContext _context = new PetDataContext())
            {


                // First throws when no slot has this id; the outer catch then reports it and no
                // mail is sent.
                AvailableTime avt = _context.AvailableTimes.Where(t => t.id == appid).First();
              
            SmtpClient smtpClient = new SmtpClient();
            MailAddress from = new MailAddress("info@petvisits.example", "MyPetAppointments");
            MailAddress developer = new MailAddress("developer@petvisits.example", "Site Developer");
// Both admin values come from appSettings. If AdminMailAddress is missing, MailAddress throws
// here, before any mail is sent.
MailAddress admin = new MailAddress(System.Configuration.ConfigurationManager.AppSettings["AdminMailAddress"], System.Configuration.ConfigurationManager.AppSettings["AdminMailAddressName"]);
                // The template is read from disk on every call. Replace changes every occurrence
                // of a {name} token and leaves tokens it is not given unchanged.
                string msgbody = System.IO.File.ReadAllText(System.Web.Hosting.HostingEnvironment.ApplicationPhysicalPath + "\\emails\\confirm_template.html");
                msgbody = msgbody.Replace("{username}", HttpUtility.HtmlEncode(avt.BookedAppointments[0].Appointment.Account.firstname + " " + avt.BookedAppointments[0].Appointment.Account.lastname));
                msgbody = msgbody.Replace("{professional}", HttpUtility.HtmlEncode(avt.Professional.firstname + " " + avt.Professional.lastname));
                msgbody = msgbody.Replace("{practice}", HttpUtility.HtmlEncode(avt.Professional.Account.name));
                msgbody = msgbody.Replace("{reason}", HttpUtility.HtmlEncode(avt.BookedAppointments[0].Appointment.reason));
                // Date and time use the server culture's short formats and are inserted without
                // encoding.
                msgbody = msgbody.Replace("{time}", avt.start.ToShortTimeString());
                msgbody = msgbody.Replace("{date}", avt.start.ToShortDateString());
               

                msgbody = msgbody.Replace("{petname}", HttpUtility.HtmlEncode(avt.BookedAppointments[0].Appointment.petName));
                msgbody = msgbody.Replace("{pettype}", HttpUtility.HtmlEncode(avt.BookedAppointments[0].Appointment.petType));
                msgbody = msgbody.Replace("{petweight}", HttpUtility.HtmlEncode(avt.BookedAppointments[0].Appointment.PetWeight));
                msgbody = msgbody.Replace("{petgender}", HttpUtility.HtmlEncode(avt.BookedAppointments[0].Appointment.PetGender));
                msgbody = msgbody.Replace("{petbreed}", HttpUtility.HtmlEncode(avt.BookedAppointments[0].Appointment.Breed));
                msgbody = msgbody.Replace("{pettemperament}", HttpUtility.HtmlEncode(avt.BookedAppointments[0].Appointment.PetTemperament));
              
                msgbody = msgbody.Replace("{petdob}", avt.BookedAppointments[0].Appointment.PetDoB.ToString());
                msgbody = msgbody.Replace("{spinstructions}", HttpUtility.HtmlEncode(avt.BookedAppointments[0].Appointment.specialInstruction));

                // The reference number joins the slot id and the appointment id, so slot 42 with
                // appointment 7 gives "42-7".
                msgbody = msgbody.Replace("{refno}", appid +"-"+ avt.BookedAppointments[0].Appointment.id);
                //to user
                MailAddress to = new MailAddress(avt.BookedAppointments[0].Appointment.Account.email);
                MailMessage msg = new MailMessage(from, to);
                msg.Subject = "Your appointment at petvisits.example";
                msg.IsBodyHtml = true;
                msg.Body = msgbody;
// Admin and developer get blind copies whenever the customer copy is sent, and the customer does
// not see their addresses.
msg.Bcc.Add(admin);
                msg.Bcc.Add(developer);
                // Each send has its own catch, which reports a failure to the developer, so a failed
                // customer email does not stop the professional email from being built and sent.
                try{
                    // A null or false notifyemail skips the customer mail; only an explicit true
                    // sends it.
                    if(avt.BookedAppointments[0].Appointment.Account.notifyemail.HasValue){
                if (avt.BookedAppointments[0].Appointment.Account.notifyemail.Value)
                {
                    smtpClient.Send(msg);
                }
                    }
                        }catch (Exception e) { Sendemailwithexception(e); }
                    //to professional

              string professionalmsg= System.IO.File.ReadAllText(System.Web.Hosting.HostingEnvironment.ApplicationPhysicalPath + "\\emails\\appointment_template.html");
                professionalmsg = professionalmsg.Replace("{username}", HttpUtility.HtmlEncode(avt.BookedAppointments[0].Appointment.Account.firstname + " " + avt.BookedAppointments[0].Appointment.Account.lastname));
                professionalmsg = professionalmsg.Replace("{professional}", HttpUtility.HtmlEncode(avt.Professional.firstname + " " + avt.Professional.lastname));
                professionalmsg = professionalmsg.Replace("{practice}", HttpUtility.HtmlEncode(avt.Professional.Account.name));
                professionalmsg = professionalmsg.Replace("{reason}", HttpUtility.HtmlEncode(avt.BookedAppointments[0].Appointment.reason));
                professionalmsg = professionalmsg.Replace("{time}", avt.start.ToShortTimeString());
                professionalmsg = professionalmsg.Replace("{date}", avt.start.ToShortDateString());
                // Unlike the customer template, this one also gets the customer's email and phone,
                // so the professional can contact the customer directly.
                professionalmsg = professionalmsg.Replace("{useremail}", HttpUtility.HtmlEncode(avt.BookedAppointments[0].Appointment.Account.email));
                professionalmsg = professionalmsg.Replace("{userphone}", HttpUtility.HtmlEncode(avt.BookedAppointments[0].Appointment.Account.phone));
                

                professionalmsg = professionalmsg.Replace("{petname}", HttpUtility.HtmlEncode(avt.BookedAppointments[0].Appointment.petName));
                professionalmsg = professionalmsg.Replace("{pettype}", HttpUtility.HtmlEncode(avt.BookedAppointments[0].Appointment.petType));
                professionalmsg = professionalmsg.Replace("{petweight}", HttpUtility.HtmlEncode(avt.BookedAppointments[0].Appointment.PetWeight));
                professionalmsg = professionalmsg.Replace("{petgender}", HttpUtility.HtmlEncode(avt.BookedAppointments[0].Appointment.PetGender));
                professionalmsg = professionalmsg.Replace("{petbreed}", HttpUtility.HtmlEncode(avt.BookedAppointments[0].Appointment.Breed));
                professionalmsg = professionalmsg.Replace("{pettemperament}", HttpUtility.HtmlEncode(avt.BookedAppointments[0].Appointment.PetTemperament));
                professionalmsg = professionalmsg.Replace("{petdob}", avt.BookedAppointments[0].Appointment.PetDoB.ToString());
                professionalmsg = professionalmsg.Replace("{spinstructions}", HttpUtility.HtmlEncode(avt.BookedAppointments[0].Appointment.specialInstruction));
                // A booking whose new-client flag is not set reads as an existing customer.
                professionalmsg = professionalmsg.Replace("{isnewclient}", HttpUtility.HtmlEncode(avt.BookedAppointments[0].Appointment.Account.firstname + " " + avt.BookedAppointments[0].Appointment.Account.lastname+ (avt.BookedAppointments[0].Appointment.newclient == true ? " is a new customer.":" is an existing customer.")));
                // The same reference as in the customer mail, so both sides quote one number.
                professionalmsg = professionalmsg.Replace("{refno}", appid +"-"+ avt.BookedAppointments[0].Appointment.id);
                to = new MailAddress(avt.Professional.Account.email);
                // The customer message is disposed before the variable is reused. The from, admin
                // and developer addresses and the SMTP client are shared by both messages.
                msg.Dispose();
                msg = new MailMessage(from, to);
                msg.Subject = "New appointment at petvisits.example";
                msg.IsBodyHtml = true;
                msg.Body = professionalmsg;
                msg.Bcc.Add(admin);
                msg.Bcc.Add(developer);
                try{
                    // The professional mail follows the same rule: only an explicit true sends it,
                    // and admin and developer are again blind-copied.
                    if (avt.Professional.notifyemail.HasValue)
                    {
                        if (avt.Professional.notifyemail.Value)
                        {
                            smtpClient.Send(msg);
                        }
                        }
                    }catch (Exception e) { Sendemailwithexception(e); }
                msg.Dispose();
                smtpClient.Dispose();

            }

            }catch (System.Exception ex)
            {
                // Reached for failures outside the two guarded sends, such as a missing slot, a
                // missing template file or an invalid address. If the failure happens before the
                // professional message is built, that mail is not sent.
                Sendemailwithexception(ex);


        }
    }
}
