#!/usr/bin/env bash
# Serves the sub-server's web site with nginx, as IIS does on Windows: SelnoRexUpdate/ (the client update,
# SelnoRexUpdate.xml and the files it lists) from the sub-server's folder, and SelnoRex_News/ (the news page
# the client opens after sign-on) from the stand-in stubs/SelnoRex_News/.
#   bash SelnoRex_Mobile/serve_update.sh start [PORT] [SUBDIR]   (default 8091 and 028_SeldeTra/bin/Debug/net48)
#   bash SelnoRex_Mobile/serve_update.sh stop [PORT]
# The sub-server's UpdatePort (SubConfig/SubConfig.xml) names PORT. Needs the Debian package nginx-light.
# Logs and the pid file go to ../.run/update-PORT.
set -e
ROOT=$(cd "$(dirname "$0")/.." && pwd)
PORT=${2:-8091}
SUB=$(cd "${3:-$ROOT/028_SeldeTra/bin/Debug/net48}" && pwd)
RUN=$ROOT/.run/update-$PORT

stop() {
  if [ -f "$RUN/nginx.pid" ]; then kill "$(cat "$RUN/nginx.pid")" 2>/dev/null || true; rm -f "$RUN/nginx.pid"; fi
}

case "$1" in
  stop) stop; exit 0 ;;
  start) ;;
  *) echo "usage: $0 start|stop [PORT] [SUBDIR]" >&2; exit 2 ;;
esac

stop
mkdir -p "$RUN/tmp" "$SUB/SelnoRexUpdate"
cat > "$RUN/nginx.conf" <<CONF
$([ "$(id -u)" = 0 ] && echo "user root;")
worker_processes 1;
pid $RUN/nginx.pid;
error_log $RUN/error.log;
events { worker_connections 64; }
http {
  include /etc/nginx/mime.types;
  charset utf-8;
  access_log $RUN/access.log;
  client_body_temp_path $RUN/tmp; fastcgi_temp_path $RUN/tmp; proxy_temp_path $RUN/tmp;
  uwsgi_temp_path $RUN/tmp; scgi_temp_path $RUN/tmp;
  server {
    listen $PORT;
    location /SelnoRexUpdate/ { root $SUB; }
    location /SelnoRex_News/ { root $ROOT/stubs; }
  }
}
CONF
nginx -p "$RUN" -e "$RUN/error.log" -c "$RUN/nginx.conf"
echo "update and news site: http://127.0.0.1:$PORT/SelnoRexUpdate/ from $SUB, /SelnoRex_News/ (logs in $RUN)"
