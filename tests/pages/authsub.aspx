<%@ Page Language="C#" %><script runat="server">
    // Test page: the calendar service made from the AuthSub token in the page's session, used on the own-calendars feed.
    void Page_Load(object sender, EventArgs e)
    {
        if (Request.QueryString["token"] != null) Session["sessionToken"] = Request.QueryString["token"];
        Google.GData.Calendar.CalendarService service = new GoogleCalendar().getGoogleCalendarService(null, this);
        Google.GData.Calendar.CalendarFeed feed = service.Query(new Google.GData.Calendar.CalendarQuery(System.Configuration.ConfigurationManager.AppSettings["GoogleOwnCalendarsUrl"]));
        Response.Write(((Google.GData.Client.GAuthSubRequestFactory)service.RequestFactory).Token + " " + feed.Entries.Count);
    }
</script>
