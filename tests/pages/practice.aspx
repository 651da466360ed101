<%@ Page Language="C#" %><script runat="server">
    // Test page: a practice image posted as the request body, and read back full or resized.
    void Page_Load(object sender, EventArgs e)
    {
        PetService service = new PetService();
        int id = int.Parse(Request.QueryString["id"]);
        bool small = Request.QueryString["small"] == "true";
        byte[] image = null;
        switch (Request.QueryString["action"])
        {
            case "edit":
                byte[] posted = Request.BinaryRead(Request.ContentLength);
                service.EditPracticeImage(id, posted.Length == 0 ? null : posted, Context);
                break;
            case "get": image = service.GetPracticeImage(id, small, Context); break;
            case "thumb": image = service.GetPracticeThumbnailImage(id, small, Context); break;
        }
        Response.Clear();
        if (image != null) Response.BinaryWrite(image);
        Response.End();
    }
</script>
