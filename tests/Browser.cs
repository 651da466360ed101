using System.Net;
using System.Net.Http;

/// <summary>A browser's cookie jar over the site: PetService's Login and userprofileservice's script calls.</summary>
public class Browser
{
    readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });

    public dynamic Login(string email, string password)
    {
        return Site.Post(client, "PetService.svc/Login", new { email, password })["LoginResult"];
    }

    /// <summary>POST userprofileservice.asmx/METHOD with a JSON body; the answer's "d".</summary>
    public dynamic Call(string method, object arguments)
    {
        return Site.Post(client, "userprofileservice.asmx/" + method, arguments)["d"];
    }

    public string Get(string path)
    {
        return client.GetStringAsync(Site.Url + path).Result;
    }
}
