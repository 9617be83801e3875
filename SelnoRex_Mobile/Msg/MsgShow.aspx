<%@ Page Language="C#" AutoEventWireup="true" Inherits="Msg_MsgShow" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>MsgShow</title>
<script type="text/javascript" src="../SelnoRex.js"></script>
<script type="text/javascript">
  function Partner() { return document.getElementById('txt_UserNo').value; }
  // the lines shown stay in sessionStorage, so a file upload's postback keeps the chat
  function ShowLine(text, href, again) {
    var key = 'SelnoRex_Chat_' + Partner(), shown = JSON.parse(sessionStorage.getItem(key) || '[]');
    if (!again) sessionStorage.setItem(key, JSON.stringify(shown.concat([[text, href]])));
    var p = document.createElement(href ? 'a' : 'div');
    if (href) p.href = href;
    p.style.display = 'block';
    p.appendChild(document.createTextNode(text));
    document.getElementById('MsgShowList').appendChild(p);
  }
  // ClientGetMsgList hands over (and removes) every waiting message: other senders' ones wait in
  // sessionStorage for their own chat page. Lines: Msg\nsender\nid\ntime\ntext, File\nsender\nname\ncount\nisfile\ntime\nkey
  function LoadMsg() {
    SelnoRex.api('ClientGetMsgList', { userNo: SelnoRex.get('UserNo'), password: SelnoRex.get('UserPass') }, function (r) {
      var all = JSON.parse(sessionStorage.getItem('SelnoRex_Msg') || '[]').concat(r.ResponseDataList || []), rest = [];
      for (var i = 0; i < all.length; i++) {
        var m = all[i].split('\n');
        if (m[1] != Partner()) rest.push(all[i]);
        else if (m[0] == 'Msg') ShowLine(m[3] + ' ' + m[1] + ': ' + m.slice(4).join('\n'));
        else if (m[0] == 'File') ShowLine(m[5] + ' ' + m[1] + ': ' + m[2], '../Documents/ShowOfflineFile.aspx?UserNo=' + encodeURIComponent(SelnoRex.get('UserNo'))
          + '&Sender=' + encodeURIComponent(m[1]) + '&Id=' + encodeURIComponent(m[6]) + '&UserTName=' + encodeURIComponent(SelnoRex.get('UserTName')));
      }
      sessionStorage.setItem('SelnoRex_Msg', JSON.stringify(rest));
      setTimeout(LoadMsg, 5000);
    });
  }
  function SendMsg() {
    var text = document.getElementById('MsgText').value;
    SelnoRex.api('MsgInterface', { userNo: SelnoRex.get('UserNo'), password: SelnoRex.get('UserPass'), touserno: Partner(), msg: text }, function (r) {
      if (r.ResponseStatus == 1) ShowLine(SelnoRex.get('UserNo') + ': ' + text);
    });
    document.getElementById('MsgText').value = '';
  }
  // the upload is saved under OutlineFiles/<partner>/<MyUserNo>/<key>/: the partner is told of it
  function SendFileFinish(key, name) {
    var x = new XMLHttpRequest();
    x.open('POST', SelnoRex.url('ClientUserSendFileToUser', {}));
    x.send(JSON.stringify({ sendid: key, ShowText: name, SendIsFile: 1, SendFileCount: 1, UserNo: Partner(), FromUserNo: SelnoRex.get('UserNo') }));
    ShowLine(SelnoRex.get('UserNo') + ': ' + name);
  }
</script>
</head>
<body>
  <form id="form1" runat="server" enctype="multipart/form-data">
    <input type="hidden" id="txt_UserNo" runat="server" />
    <input type="hidden" id="txt_userTName" runat="server" />
    <input type="hidden" id="MyUserNo" runat="server" />
    <div id="MsgShowList"></div>
    <script type="text/javascript">
      // before an upload's SendFileFinish, which the page puts at the end of the form
      document.getElementById('MyUserNo').value = SelnoRex.get('UserNo');
      var shown = JSON.parse(sessionStorage.getItem('SelnoRex_Chat_' + Partner()) || '[]');
      for (var i = 0; i < shown.length; i++) ShowLine(shown[i][0], shown[i][1], true);
      LoadMsg();
    </script>
    <input type="text" id="MsgText" onkeydown="if (event.keyCode == 13) { SendMsg(); return false; }" />
    <input type="button" id="btn_SendMsg" value="Send" onclick="SendMsg();" />
    <asp:FileUpload ID="SendFileObj" runat="server" />
    <asp:Button ID="btn_UploadFilePro" runat="server" Text="Send file" OnClick="btn_UploadFilePro_Click" />
  </form>
</body>
</html>
