<%@ Page Language="C#" %><script runat="server">
    // Test page: script blocks registered through Helper.Javascript, on a plain request and in an async postback.
    void Page_Load(object sender, EventArgs e)
    {
        if (Request.QueryString["tab"] == "1") Helper.Javascript.redirectToDefaultTab(this);
        else if (!IsPostBack) Helper.Javascript.runjQueryCode("greet();", this);
    }

    void Go(object sender, EventArgs e)
    {
        Helper.Javascript.runjQueryCode("partial();", this);
    }
</script>
<html><body><form id="form" runat="server"><asp:ScriptManager ID="sm" runat="server" /><asp:UpdatePanel ID="panel" runat="server"><ContentTemplate><asp:Button ID="go" runat="server" OnClick="Go" Text="Go" /></ContentTemplate></asp:UpdatePanel></form></body></html>
