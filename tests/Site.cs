/*
 * Runs the site for the tests as an xUnit collection fixture. The constructor deletes the database
 * files, mail and stored images, copies the test pages in, starts start.sh and waits until
 * GetCategories answers. Dispose stops the script and removes the test pages. Get and Post are the
 * shared helpers for calling PetService.svc and parsing its JSON. Root, MailFolder and Url locate
 * the running copy.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web.Script.Serialization;
using Xunit;

/// <summary>Starts the site with start.sh (SQL Server and mail stand-ins, host, nginx) on fresh data for the tests.</summary>
public class Site : IDisposable
{
    public const string Url = "http://127.0.0.1:8080/";
    public static readonly string Root = FindRoot();
    public static readonly string MailFolder = Path.Combine(Root, "src/App_Data/mail");
    static readonly string TestPages = Path.Combine(Root, "src/testpages");
    readonly Process start;

    static string FindRoot()
    {
        // Climbs from the test binaries' folder, one parent at a time, until it reaches the folder
        // that holds PetCare.slnx.
        var dir = AppDomain.CurrentDomain.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "PetCare.slnx"))) dir = Path.GetDirectoryName(dir.TrimEnd('/'));
        return dir;
    }

    public Site()
    {
        // Deletes the database files left by an earlier run, so every run starts on empty data.
        foreach (var file in Directory.GetFiles(Directory.CreateDirectory(Path.Combine(Root, "run")).FullName, "PetAppointments.db*")) File.Delete(file);
        File.Delete(Path.Combine(Root, "src/App_Data/aspnetdb.sqlite"));
        foreach (var mail in Directory.GetFiles(MailFolder, "*.eml")) File.Delete(mail);
        // Deletes every stored image in all folders under src/images, except the .keep files.
        foreach (var image in Directory.GetFiles(Path.Combine(Root, "src/images"), "*.*", SearchOption.AllDirectories).Where(f => !f.EndsWith(".keep"))) File.Delete(image);
        // The tests' own pages, which make the calls that the site's pages make.
        Directory.CreateDirectory(TestPages);
        foreach (var page in Directory.GetFiles(Path.Combine(Root, "tests/pages"))) File.Copy(page, Path.Combine(TestPages, Path.GetFileName(page)), true);
        // exec makes the shell replace itself with start.sh, so start.Id is the script's own
        // process, which Dispose signals. All output goes to run/site.log.
        start = Process.Start(new ProcessStartInfo("bash", "-c 'exec ./start.sh > run/site.log 2>&1'") { UseShellExecute = false, WorkingDirectory = Root });
        // Polls every 500 ms and gives up after 122 tries, about a minute. Connection errors
        // surface as AggregateException from .Result and only mean the site is not up yet.
        for (int i = 0; ; i++)
        {
            try
            {
                using (var client = new HttpClient())
                    if (client.GetAsync(Url + "PetService.svc/GetCategories").Result.StatusCode == HttpStatusCode.OK) return;
            }
            catch (AggregateException) { }
            if (i > 120) throw new TimeoutException("the site did not start");
            Thread.Sleep(500);
        }
    }

    public void Dispose()
    {
        // SIGTERM goes through the kill command, and the script then gets up to 20 seconds to
        // exit.
        Process.Start("kill", "-TERM " + start.Id).WaitForExit();
        start.WaitForExit(20000);
        Directory.Delete(TestPages, true);
    }

    /// <summary>A GET of a PetService operation, its JSON answer parsed.</summary>
    public static dynamic Get(string operation)
    {
        using (var client = new HttpClient())
        {
            var response = client.GetAsync(Url + "PetService.svc/" + operation).Result;
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return Parse(response.Content.ReadAsStringAsync().Result);
        }
    }

    /// <summary>Mono's JavaScriptSerializer reads "\/Date(ms)\/" but not WCF's form with a zone offset.</summary>
    static object Parse(string json)
    {
        // Drops the offset from WCF dates, so \/Date(123+0100)\/ becomes \/Date(123)\/. The
        // milliseconds are kept and read as UTC.
        return new JavaScriptSerializer().DeserializeObject(Regex.Replace(json, @"\\/Date\((-?\d+)[+-]\d{4}\)\\/", @"\/Date($1)\/"));
    }

    /// <summary>A POST of a JSON body, its JSON answer parsed.</summary>
    public static dynamic Post(HttpClient client, string path, object body)
    {
        var content = new StringContent(new JavaScriptSerializer().Serialize(body), Encoding.UTF8, "application/json");
        var response = client.PostAsync(Url + path, content).Result;
        string answer = response.Content.ReadAsStringAsync().Result;
        // The answer body goes into the failure message, so a server error shows its text.
        Assert.True(response.StatusCode == HttpStatusCode.OK, path + ": " + answer);
        return Parse(answer);
    }
}

/// <summary>
/// xUnit builds one Site for every class in the site collection and disposes it after the last of
/// them. Those classes share one started site and do not run in parallel with each other.
/// </summary>
[CollectionDefinition("site")]
public class SiteCollection : ICollectionFixture<Site> { }
