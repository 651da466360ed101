<%@ Page Language="C#" %><script runat="server">
    // Test page: an upload form's post, handed to PetService's image calls as the site's pages do.
    void Page_Load(object sender, EventArgs e)
    {
        HttpPostedFile file = Request.Files["picture"];
        byte[] bytes = new byte[file.ContentLength];
        file.InputStream.Read(bytes, 0, bytes.Length);
        PetService service = new PetService();
        object saved = null;
        switch (Request.Form["action"])
        {
            case "professional": saved = service.AddProfessionalImage(int.Parse(Request.Form["id"]), file, bytes); break;
            case "happy": saved = service.AddHappyCustomersImage(int.Parse(Request.Form["id"]), file, bytes); break;
            case "cover": saved = service.UploadCoverPhoto(file, bytes); break;
        }
        Response.Write(saved == null ? "none" : saved is string ? (string)saved : string.Join(",", (System.Collections.Generic.List<string>)saved));
    }
</script>
