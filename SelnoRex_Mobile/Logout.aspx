<%@ Page Language="C#" AutoEventWireup="true" Inherits="Logout" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>Logout</title></head>
<body>
  <form id="form1" runat="server">
  </form>
  <script type="text/javascript">sessionStorage.clear();</script>
</body>
</html>
