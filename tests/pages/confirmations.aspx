<%@ Page Language="C#" %>
<script runat="server">
    // Test page: the site's pages call userprofileservice.SendBookingConformations with a booked slot's id.
    void Page_Load(object sender, EventArgs e)
    {
        userprofileservice.SendBookingConformations(int.Parse(Request.QueryString["slot"]));
        Response.Write("sent");
    }
</script>
