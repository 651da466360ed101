using System;
using System.Web;

/// <summary>
/// Turns the signed-in user of each request with a session (the forms cookie that Login issues) into
/// Session["petlog"] or Session["petlogProvider"], which userprofileservice's methods check.
/// </summary>
public class Global : HttpApplication
{
    protected void Application_AcquireRequestState(object sender, EventArgs e)
    {
        if (Context.Session == null) return;
        PetService service = new PetService();
        service.isLogged(Context);
        service.isLoggedProvider(Context);
    }
}
