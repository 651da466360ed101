<%@ WebHandler Language="C#" Class="attachmenthandler" %>
