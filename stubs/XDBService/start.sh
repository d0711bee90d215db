#!/usr/bin/env bash
# Starts the stand-in XDBService (not the real service) at http://localhost:8088/MDService/XDBService.asmx:
# builds it, runs Mono's FastCGI server with this folder as /MDService/ behind nginx, waits for ?wsdl.
# "start.sh stop" ends the processes it started. Pids, config and logs go to obj/run/.
set -e
here=$(cd "$(dirname "$0")" && pwd)
run="$here/obj/run"
if [ "${1:-}" = stop ]; then
  for f in "$run"/*.pid; do
    [ -f "$f" ] || continue
    kill "$(cat "$f")" 2>/dev/null || true
    rm -f "$f"
  done
  exit 0
fi
dotnet build "$here/XDBService.csproj" -nologo -v q
mkdir -p "$run"
cat > "$run/nginx.conf" <<CONF
daemon off;
pid $run/nginx.master;
error_log $run/nginx.log;
events {}
http {
  access_log off;
  server {
    listen 127.0.0.1:8088;
    location /MDService/ {
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      root $(dirname "$here");
      fastcgi_pass 127.0.0.1:9088;
    }
  }
}
CONF
fastcgi-mono-server4 /applications=/MDService/:"$here" /socket=tcp:127.0.0.1:9088 > "$run/fastcgi.log" 2>&1 &
echo $! > "$run/fastcgi.pid"
nginx -c "$run/nginx.conf" &
echo $! > "$run/nginx.pid"
for i in $(seq 90); do
  curl -sf -o /dev/null "http://localhost:8088/MDService/XDBService.asmx?wsdl" && exit 0
  sleep 1
done
echo "XDBService stand-in did not answer; see $run" >&2
exit 1
