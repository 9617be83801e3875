// The mobile pages' common script. The main page keeps the signed-on user (its hidden fields) in
// sessionStorage; the other pages ask the sub-server's HTTP API at <ServerIP>:9671 (JSONP) for what
// their code-behind leaves out. The token commands take the token that Login hands back as the last
// line of its ResponseDetails.
var SelnoRex = {
  n: 0,
  get: function (name) { return sessionStorage.getItem('SelnoRex_' + name) || ''; },
  url: function (cmd, args) {
    var q = '';
    // the service copies each value into a JSON text as it is: escape it as a JSON string
    for (var k in args) q += '&' + k + '=' + encodeURIComponent(JSON.stringify(String(args[k])).slice(1, -1));
    return 'http://' + SelnoRex.get('ServerIp') + ':9671/SelnoRex_WebService/?Cmd=' + cmd + q;
  },
  api: function (cmd, args, done) {
    var name = 'SelnoRexReply' + (++SelnoRex.n), s = document.createElement('script');
    window[name] = function (r) { delete window[name]; s.parentNode.removeChild(s); done(r); };
    s.src = SelnoRex.url(cmd, args) + '&jsoncallback=' + name;
    document.body.appendChild(s);
  },
  withToken: function (done) {
    if (SelnoRex.token) return done(SelnoRex.token);
    SelnoRex.api('Login', { userNo: SelnoRex.get('UserNo'), userPass: SelnoRex.get('UserPass') }, function (r) {
      var lines = (r.ResponseDetails || '').split('\n');
      if (r.ResponseStatus == 1) done(SelnoRex.token = lines[lines.length - 1]);
    });
  },
  // one line of a user list: opens the chat with that user
  addUser: function (list, no, name) {
    var item = document.createElement('div');
    item.appendChild(document.createTextNode(name + ' (' + no + ')'));
    item.onclick = function () {
      location.href = '../Msg/MsgShow.aspx?UserNo=' + encodeURIComponent(no) + '&UserTName=' + encodeURIComponent(name);
    };
    list.appendChild(item);
  },
  // ShowGroupUserList of the group trees: toggles the group and fills its UserList-{id} once
  showGroup: function (id, fill) {
    var node = document.getElementById('ProNode-' + id), list = document.getElementById('UserList-' + id);
    node.style.display = node.style.display == 'none' ? 'block' : 'none';
    if (list.getAttribute('data-filled')) return;
    list.setAttribute('data-filled', '1');
    SelnoRex.withToken(function (token) { fill(list, token); });
  }
};
