#!/usr/bin/env bash
# Serves the mobile web site (this folder) with nginx + fastcgi-mono-server4 on 127.0.0.1.
#   bash SelnoRex_Mobile/serve.sh start [PORT]   (default 8090; returns once a page answers)
#   bash SelnoRex_Mobile/serve.sh stop [PORT]
# Build first: dotnet build SelnoRex_Mobile/SelnoRex_Mobile.csproj
# Needs the Debian packages nginx-light and mono-fastcgi-server4. The pages read ../Config.xml
# (the databases) and ../DocumentConfig/DocumentConfig.xml (DocumentPath, written here once as
# this site's Documents folder when it is missing). Logs and pid files go to ../.run/site-PORT.
set -e
SITE=$(cd "$(dirname "$0")" && pwd)
ROOT=$(dirname "$SITE")
PORT=${2:-8090}
RUN=$ROOT/.run/site-$PORT

stop() {
  for p in nginx fastcgi; do
    if [ -f "$RUN/$p.pid" ]; then kill "$(cat "$RUN/$p.pid")" 2>/dev/null || true; rm -f "$RUN/$p.pid"; fi
  done
}

case "$1" in
  stop) stop; exit 0 ;;
  start) ;;
  *) echo "usage: $0 start|stop [PORT]" >&2; exit 2 ;;
esac

[ -f "$SITE/bin/SelnoRex_Mobile.dll" ] || { echo "build first: dotnet build SelnoRex_Mobile/SelnoRex_Mobile.csproj" >&2; exit 1; }
stop
mkdir -p "$RUN/tmp" "$SITE/UserIcon" "$SITE/Images" "$SITE/Documents/OutlineFiles" "$SITE/Documents/MsgGroupDocuments" "$ROOT/DocumentConfig"
if [ ! -f "$ROOT/DocumentConfig/DocumentConfig.xml" ]; then
  cat > "$ROOT/DocumentConfig/DocumentConfig.xml" <<EOF
<?xml version="1.0" standalone="yes"?>
<NewDataSet>
  <xs:schema id="NewDataSet" xmlns="" xmlns:xs="http://www.w3.org/2001/XMLSchema" xmlns:msdata="urn:schemas-microsoft-com:xml-msdata">
    <xs:element name="NewDataSet" msdata:IsDataSet="true" msdata:MainDataTable="SystemConfig" msdata:UseCurrentLocale="true">
      <xs:complexType>
        <xs:choice minOccurs="0" maxOccurs="unbounded">
          <xs:element name="SystemConfig">
            <xs:complexType>
              <xs:sequence>
                <xs:element name="ItemName" type="xs:string" minOccurs="0" />
                <xs:element name="ItemValue" type="xs:string" minOccurs="0" />
              </xs:sequence>
            </xs:complexType>
          </xs:element>
        </xs:choice>
      </xs:complexType>
    </xs:element>
  </xs:schema>
  <SystemConfig>
    <ItemName>DocumentPath</ItemName>
    <ItemValue>$SITE/Documents</ItemValue>
  </SystemConfig>
</NewDataSet>
EOF
fi

cat > "$RUN/nginx.conf" <<EOF
$([ "$(id -u)" = 0 ] && echo "user root;")
worker_processes 1;
pid $RUN/nginx.pid;
error_log $RUN/error.log;
events { worker_connections 64; }
http {
  access_log $RUN/access.log;
  client_max_body_size 100m;
  client_body_temp_path $RUN/tmp; fastcgi_temp_path $RUN/tmp; proxy_temp_path $RUN/tmp;
  uwsgi_temp_path $RUN/tmp; scgi_temp_path $RUN/tmp;
  server {
    listen 127.0.0.1:$PORT;
    root $SITE;
    location / {
      fastcgi_pass unix:$RUN/fcgi.sock;
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
    }
  }
}
EOF

rm -f "$RUN/fcgi.sock"
cd "$SITE"
setsid fastcgi-mono-server4 /applications=/:"$SITE" /socket=unix:"$RUN/fcgi.sock" > "$RUN/fastcgi.log" 2>&1 < /dev/null &
echo $! > "$RUN/fastcgi.pid"
nginx -p "$RUN" -e "$RUN/error.log" -c "$RUN/nginx.conf"

for i in $(seq 1 120); do
  if curl -sf -o /dev/null "http://127.0.0.1:$PORT/WaitingPage.aspx"; then
    echo "SelnoRex_Mobile: http://127.0.0.1:$PORT/ (logs in $RUN)"
    exit 0
  fi
  sleep 0.5
done
echo "the site did not answer; see $RUN/fastcgi.log and $RUN/error.log" >&2
stop
exit 1
