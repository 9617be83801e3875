<%@ Page Language="C#" AutoEventWireup="true" Inherits="ErrorPage" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>Error</title></head>
<body>
  <form id="form1" runat="server">
  </form>
</body>
</html>
