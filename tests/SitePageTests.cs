/*
 * Drives the test pages copied into the running site, for calls that need a live ASP.NET request:
 * uploads, practice images, script registration and the AuthSub token held in the session. Upload
 * and Practice post to those pages and return their plain answers, and the files the site writes
 * are checked straight under src/images. The first three tests share one static HttpClient, and
 * the AuthSub test uses a Browser so that its calls share a session.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The calls that need a live page (HttpContext, Page, posted file), made from the tests' pages in the started site.</summary>
[Collection("site")]
public class SitePageTests
{
    /// <summary>
    /// Shared by the tests whose calls need no session.
    /// </summary>
    static readonly HttpClient client = new HttpClient();

    /// <summary>
    /// Posts action, id and the picture as a multipart form to uploads.aspx. The content type and
    /// the file name are set separately, so tests can vary each.
    /// </summary>
    static string Upload(string action, int id, string fileName, string contentType, byte[] picture)
    {
        var form = new MultipartFormDataContent();
        form.Add(new StringContent(action), "action");
        form.Add(new StringContent(id.ToString()), "id");
        var file = new ByteArrayContent(picture);
        file.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(contentType);
        form.Add(file, "picture", fileName);
        // The page answers with plain text: the saved file names, separated by commas, or none.
        return client.PostAsync(Site.Url + "testpages/uploads.aspx", form).Result.Content.ReadAsStringAsync().Result.Trim();
    }

    static string Folder(string name) { return Path.Combine(Site.Root, "src/images", name); }

    [Fact]
    public void UploadedImagesAreSavedLargeAndSmallUnderFreeNames()
    {
        int professional = Seed.Professional("upload@example.com", Seed.Category("Upload"), 40, -89);
        string name = "pic" + professional + ".png";
        byte[] picture = Images.Png(160, 80);
        // A first professional upload saves the picture and a _thumb copy, and the answer names
        // both.
        Assert.Equal("pic" + professional + ".png,pic" + professional + "_thumb.png", Upload("professional", professional, name, "image/png", picture));
        // The same name again moves both to _1, with _thumb after the suffix.
        Assert.Equal("pic" + professional + "_1.png,pic" + professional + "_1_thumb.png", Upload("professional", professional, name, "image/png", picture));
        Assert.Equal(new Size(160, 80), Images.SizeOf(File.ReadAllBytes(Path.Combine(Folder("professionals"), name))));
        // The professional thumbnail of 160x80 is 55x27, and the happy-customer one below is
        // 80x40. Both keep the 2:1 ratio.
        Assert.Equal(new Size(55, 27), Images.SizeOf(File.ReadAllBytes(Path.Combine(Folder("professionals"), "pic" + professional + "_thumb.png"))));

        // Happy-customer images go to their own folder, so the same name is free again there.
        Assert.Equal("pic" + professional + ".png,pic" + professional + "_thumb.png", Upload("happy", professional, name, "image/png", picture));
        Assert.Equal(new Size(80, 40), Images.SizeOf(File.ReadAllBytes(Path.Combine(Folder("happycustomers"), "pic" + professional + "_thumb.png"))));
        // Cover uploads answer with a single name, and a repeated name takes _1 too.
        Assert.Equal("pic" + professional + ".png", Upload("cover", professional, name, "image/png", picture));
        Assert.Equal("pic" + professional + "_1.png", Upload("cover", professional, name, "image/png", picture));

        // A non-image content type is refused and nothing is written, even with a .png name.
        Assert.Equal("none", Upload("professional", professional, "notes" + professional + ".png", "text/plain", picture));
        Assert.False(File.Exists(Path.Combine(Folder("professionals"), "notes" + professional + ".png")));
        // An .aspx name is refused under every action, even with an image content type, and no
        // .aspx file may appear anywhere under src/images.
        foreach (var action in new[] { "professional", "happy", "cover" })
            Assert.Equal("none", Upload(action, professional, "page" + professional + ".aspx", "image/png", picture));
        Assert.Empty(Directory.GetFiles(Path.Combine(Site.Root, "src/images"), "*.aspx", SearchOption.AllDirectories));
    }

    /// <summary>
    /// GETs practice.aspx, or POSTs the body as raw bytes when one is given. small asks for the
    /// small form.
    /// </summary>
    static byte[] Practice(string action, int id, bool small = false, byte[] body = null)
    {
        string url = Site.Url + "testpages/practice.aspx?action=" + action + "&id=" + id + "&small=" + (small ? "true" : "false");
        var response = body == null ? client.GetAsync(url).Result : client.PostAsync(url, new ByteArrayContent(body)).Result;
        Assert.True(response.IsSuccessStatusCode);
        return response.Content.ReadAsByteArrayAsync().Result;
    }

    [Fact]
    public void PracticeImageIsSavedReadReplacedAndRemoved()
    {
        int practice = Seed.Account("practice@example.com", provider: true).id;
        // The file name is the account's name with its spaces turned into underscores, plus .jpeg.
        string file = Path.Combine(Folder("practices"), "Practice_of_practice@example.com.jpeg");
        // Before any edit, get answers with an empty body.
        Assert.Empty(Practice("get", practice));
        Practice("edit", practice, body: Images.Png(600, 200));
        // 600x200 is stored at half size, 300x100.
        Assert.Equal(new Size(300, 100), Images.SizeOf(File.ReadAllBytes(file)));
        Assert.Equal(new Size(300, 100), Images.SizeOf(Practice("get", practice)));
        // small gives 100x33 from 300x100, and thumb with small gives 211x70. thumb without small
        // returns the stored 300x100.
        Assert.Equal(new Size(100, 33), Images.SizeOf(Practice("get", practice, small: true)));
        Assert.Equal(new Size(211, 70), Images.SizeOf(Practice("thumb", practice, small: true)));
        Assert.Equal(new Size(300, 100), Images.SizeOf(Practice("thumb", practice)));

        Practice("edit", practice, body: Images.Png(100, 200));
        Assert.Equal(new Size(100, 200), Images.SizeOf(Practice("get", practice)));
        // A second edit replaces the file in place instead of adding a _1 copy.
        Assert.Equal(new[] { "Practice_of_practice@example.com.jpeg" }, Directory.GetFiles(Folder("practices"), "Practice_of_practice@*").Select(Path.GetFileName));

        // An empty body removes the image, so get answers empty again.
        Practice("edit", practice, body: new byte[0]);
        Assert.Empty(Practice("get", practice));
    }

    [Fact]
    public void ScriptBlocksAreRegisteredInAndOutsideAnAsyncPostback()
    {
        string page = client.GetStringAsync(Site.Url + "testpages/script.aspx").Result;
        Assert.Contains(string.Join(Environment.NewLine, "$(document).ready(function() {", "greet();", " });"), page);
        // With tab=1, the page is expected to register a redirect script instead.
        Assert.Contains("redirect('Scripts/tabs.htc');", client.GetStringAsync(Site.Url + "testpages/script.aspx?tab=1").Result);

        // The ScriptManager field sm carries panel|go, the update panel and the button that
        // triggers it, and __ASYNCPOST asks for a partial response.
        var fields = new Dictionary<string, string> { { "sm", "panel|go" }, { "__EVENTTARGET", "" }, { "__EVENTARGUMENT", "" }, { "__ASYNCPOST", "true" }, { "go", "Go" } };
        // Copies the page's hidden __ fields, view state among them, so the postback is accepted.
        // The values are HTML-decoded because the page encodes them.
        foreach (Match hidden in Regex.Matches(page, "<input type=\"hidden\" name=\"(__[A-Z]+)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
            fields[hidden.Groups[1].Value] = System.Net.WebUtility.HtmlDecode(hidden.Groups[2].Value);
        var request = new HttpRequestMessage(HttpMethod.Post, Site.Url + "testpages/script.aspx") { Content = new FormUrlEncodedContent(fields) };
        // This header makes ASP.NET AJAX answer with a delta, a list of segments separated by |,
        // rather than a full page.
        request.Headers.Add("X-MicrosoftAjax", "Delta=true");
        string delta = client.SendAsync(request).Result.Content.ReadAsStringAsync().Result;
        // A scriptBlock segment holding partial(); shows that the script was registered during the
        // async postback.
        Assert.Contains("|scriptBlock|", delta);
        Assert.Contains("partial();", delta);
    }

    [Fact]
    public void CalendarServiceTakesTheAuthSubTokenFromTheSession()
    {
        // A Browser is used so that the second call can reach the session set up by the first.
        var browser = new Browser();
        Assert.StartsWith("token-7 ", browser.Get("testpages/authsub.aspx?token=token-7"));
        // Without the query, the token is expected to come back from the session.
        Assert.StartsWith("token-7 ", browser.Get("testpages/authsub.aspx"));
        // A client with no session has no token, and the page does not succeed.
        using (var fresh = new HttpClient())
            Assert.False(fresh.GetAsync(Site.Url + "testpages/authsub.aspx").Result.IsSuccessStatusCode);
    }
}
