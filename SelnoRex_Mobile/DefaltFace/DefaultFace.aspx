<%@ Page Language="C#" AutoEventWireup="true" Inherits="DefaltFace_DefaultFace" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>DefaultFace</title>
<script type="text/javascript">
  // The picker is shown in a frame of the chat page, which takes the chosen face.
  function SelectFace(name) {
    if (window.parent != window && window.parent.SelectFace) window.parent.SelectFace(name);
  }
</script>
</head>
<body>
  <form id="form1" runat="server">
    <div id="FaceDiv" runat="server"></div>
  </form>
</body>
</html>
