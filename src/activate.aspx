<%@ Page Language="C#" Inherits="activate" %>
<!DOCTYPE html>
<html>
<head><title>Account activation</title></head>
<body>
<p><asp:Literal ID="message" runat="server" /></p>
</body>
</html>
