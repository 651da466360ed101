using System;
using System.Linq;

/// <summary>
/// The page of the activation link that CreateLogin mails: activate.aspx?id=ACCOUNT&amp;hash=HASH, where the hash is
/// PetService.HashString(id + "_MelneRia"). A matching hash activates the account; any other activates nothing.
/// </summary>
public class activate : System.Web.UI.Page
{
    protected System.Web.UI.WebControls.Literal message;

    protected void Page_Load(object sender, EventArgs e)
    {
        int id;
        if (!int.TryParse(Request.QueryString["id"], out id) || Request.QueryString["hash"] != new PetService().HashString(id + "_MelneRia"))
        {
            message.Text = "This activation link is not valid.";
            return;
        }
        using (PetDataContext pdc = new PetDataContext())
        {
            Account account = pdc.Accounts.FirstOrDefault(a => a.id == id);
            if (account == null)
            {
                message.Text = "This activation link is not valid.";
                return;
            }
            account.activated = true;
            pdc.SubmitChanges();
        }
        message.Text = "Your account is activated. You can log in now.";
    }
}
