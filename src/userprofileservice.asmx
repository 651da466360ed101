<%@ WebService Language="C#" Class="userprofileservice" %>
