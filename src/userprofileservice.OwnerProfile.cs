/*
 * Updates the logged-in user's account from a JSON string of form fields, using the account id
 * stored in session key "petlog". Blank text fields keep their current values, while both
 * notification flags are always overwritten. The password changes only when the supplied old
 * password matches the stored one. The outcome comes back as a plain message string.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Script.Services;
using System.Web.Services;
using Google.GData.Calendar;
using Google.GData.Client;
using Google.GData.Extensions;

public partial class userprofileservice : System.Web.Services.WebService {
    [WebMethod(EnableSession = true)]
    public string updateownerprofile(string items) {
        System.Web.Script.Serialization.JavaScriptSerializer js = new System.Web.Script.Serialization.JavaScriptSerializer();

        // Deserializing runs before the login check and outside the try, so malformed JSON throws
        // rather than returning an error string.
        var receiveddata = js.Deserialize<dynamic>(items);
        if (Session["petlog"] == null) {
            return "Please login first";
        }

        try {
            using (PetDataContext db = new PetDataContext()) {
                // If no account matches the session id, First throws and the caller gets an "Error
                // : " message.
                Account a = db.Accounts.Where(ac => ac.id == int.Parse(Session["petlog"].ToString())).First();
                // Whitespace-only input trims to "" and leaves the field unchanged.
                if (receiveddata["firstnameTxt"].Trim() != "") {
                    a.firstname = receiveddata["firstnameTxt"].Trim();
                }
                if (receiveddata["lastnameTxt"].Trim() != "") {
                    a.lastname = receiveddata["lastnameTxt"].Trim();
                }
                if (receiveddata["emailTxt"].Trim() != "") {
                    a.email = receiveddata["emailTxt"].Trim();
                }
                if (receiveddata["phoneTxt"].Trim() != "") {
                    a.phone = receiveddata["phoneTxt"].Trim();
                }
                // Checkbox values are copied as received, with no blank check.
                a.notifyemail = receiveddata["emailCheckBox"];
                a.notifysms = receiveddata["smsTextCheckBox"];

                // The stored hash is passed in so the old password can be hashed for comparison. A
                // mismatch skips only the password change, and the other fields still save.
                if (receiveddata["oldPassTxt"] != "" && (PetService.HashPassword(receiveddata["oldPassTxt"], a.password) == a.password && receiveddata["newPassTxt"].Trim() != "")) {
                    a.password = PetService.HashPassword(receiveddata["newPassTxt"].Trim());
                }

                // All edits above are written in this single submit.
                db.SubmitChanges();
            }


            return "Successfully saved .. ";
        } catch (Exception ex) {
            // Any failure, including a missing key in the received fields, returns its exception
            // message to the caller.
            return "Error : " + ex.Message;
        }
    }
}
