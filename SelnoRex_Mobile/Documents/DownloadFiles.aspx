<%@ Page Language="C#" AutoEventWireup="true" Inherits="Documents_DownloadFiles" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>DownloadFiles</title></head>
<body>
  <form id="form1" runat="server">
  </form>
</body>
</html>
