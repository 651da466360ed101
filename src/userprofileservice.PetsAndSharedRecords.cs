/*
 * Three session-guarded web methods serve a logged-in account. One emails a professional an HTML
 * list of links to that account's pet records, and the other two return the account's pets, either
 * all of them or one by id. Each method reads the account id from the "petlog" session entry and
 * opens its own PetDataContext, so calls share only session state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Net.Mail;
using System.Web.Script.Serialization;

public partial class userprofileservice : System.Web.Services.WebService
{
    [WebMethod(EnableSession = true)]
    public string sharerecords(string items)
    {
        // Without a session this method returns a message string rather than throwing, like its
        // other outcomes.
        if (Session["petlog"] == null)
        {
            return "Please login first";

        }
        try
        {
            JavaScriptSerializer js = new JavaScriptSerializer();
            // items is a JSON object holding petid, profid and an optional records object; since
            // each iteration reads i.Value, records is expected as keyed entries whose values are
            // record ids.
            dynamic objects = js.Deserialize<dynamic>(items);

            int __petid = int.Parse(objects["petid"].ToString());
            if( objects["profid"] == null)
            {
                return "Please select a professional";
            }
            int __profid = int.Parse(objects["profid"].ToString());
            using (PetDataContext _ctx = new PetDataContext())
            {
                // First throws when no row matches; the catch below turns that into an "Error : "
                // string.
                Account _acc = (from _a in _ctx.Accounts
                               where _a.id == int.Parse(Session["petlog"].ToString())
                               select _a).First();
                Professional _prof = (from _p in _ctx.Professionals
                                      where _p.id == __profid
                                      select _p).First();
                Pet _currentpet = (from _p in _ctx.Pets
                                   where _p.id == __petid
                                   select _p).First();
                string files = "<ul>";
                if (objects.ContainsKey("records"))
                {
                    foreach (var i in objects["records"])
                    {
                        int __recordid = int.Parse(i.Value.ToString());
                        // A record becomes a link only if its pet belongs to the logged-in
                        // account; other ids are skipped silently.
                        if ((from pr in _ctx.PetRecords
                             where pr.recordid == __recordid && pr.Pet.userid == _acc.id
                             select pr).Count() > 0)
                        {
                            PetRecord _pr = (from pr in _ctx.PetRecords
                                             where pr.recordid == __recordid && pr.Pet.userid == _acc.id
                                             select pr).First();
                            files += "<li> <a href='" + Context.Request.Url.AbsoluteUri.Replace(Context.Request.Url.AbsolutePath, string.Empty) + "/attachmenthandler.ashx?id=" + _pr.recordid + "&type=record' > " + _pr.Record.filename + " </a>  </li>";
                        }

                    }
                }
                files += "</ul>";
                string msgbody = "Dear " + _prof.firstname + " " + _prof.lastname + ",<br/> " + _acc.firstname + " " + _acc.lastname + " has shared the following documents with you : <br/>" + files + " <br/>  Sincerely,<br/> MelneRia.example";

                // A parameterless SmtpClient takes its host and port from application
                // configuration.
                SmtpClient client = new SmtpClient();
                MailAddress __from = new MailAddress("info@melneria.example","MelneRia");
       
                MailMessage newMessage = new MailMessage(__from,new MailAddress(_prof.email));
                newMessage.Bcc.Add(new MailAddress("staff@melneria.example"));
                newMessage.Bcc.Add(new MailAddress("reviewer@mail.example"));
                newMessage.Subject = "Sharing pet documents";
                // The body is built with br and ul/li tags, so it must be sent as HTML.
                newMessage.IsBodyHtml = true;
                newMessage.Body = msgbody;
                client.Send(newMessage);
                newMessage.Dispose();
                client.Dispose();
                
            }
        }
        catch(Exception e)
        {
            return "Error : " + e.Message;
        }
            // This is reached whenever sending succeeds, even if no record matched and the list is
            // empty.
            return "Email sent..";

    }

    [WebMethod(EnableSession = true)]
    public List<Pet> getpets()
    {
        List<Pet> _tr = new List<Pet>();
        if (Session["petlog"] == null)
        {
            return null;

        }
        using (PetDataContext _ctx = new PetDataContext())
        {
            // With deferred loading off, the returned entities carry only their own columns, so
            // serializing them does not try to load related rows through the disposed context.
            _ctx.DeferredLoadingEnabled = false;
            int _userid = int.Parse(Session["petlog"].ToString());
            // An account with no pets gets the empty list created above; null is returned only
            // when there is no session.
            if ((from p in _ctx.Pets
                 where p.userid == _userid
                 select p).Count() > 0)
            {
                _tr = (from p in _ctx.Pets
                       where p.userid == _userid
                       select p).ToList();
            }
        }
        return _tr;
    }

    [WebMethod(EnableSession = true)]
    public Pet getpetbyid(string id)
    {
        Pet _tr = null;
        if (Session["petlog"] == null)
        {
            return null;

        }
        using (PetDataContext _ctx = new PetDataContext())
        {
            _ctx.DeferredLoadingEnabled = false;
            int _id = int.Parse(id);
            int _userid = int.Parse(Session["petlog"].ToString());
            // Matching on userid as well as id makes another account's pet return null, just like
            // an unknown id.
            if ((from p in _ctx.Pets
                 where p.id == _id && p.userid == _userid
                 select p).Count() > 0)
            {
                _tr = (from p in _ctx.Pets
                       where p.id == _id && p.userid == _userid
                       select p).First();
            }
        }
        return _tr;
    }
}
