#!/usr/bin/env bash
# Starts the site: MariaDB and its database (db/setup.sh; --fresh gives a fresh copy), the build,
# one fastcgi-mono-server4 serving the site and the sign-in stand-in, and nginx on 127.0.0.1.
# host/stop.sh stops them again.
set -euo pipefail
top=$(cd "$(dirname "$0")/.." && pwd)
run=/tmp/ralvolio
"$top/db/setup.sh" "$@"
dotnet build "$top/RalvoLio.slnx" -nologo -v q
"$top/host/stop.sh"
mkdir -p "$run"
sed -e "s#@RUN@#$run#g" -e "s#@TOP@#$top#g" "$top/host/nginx.conf" > "$run/nginx.conf"
# A unix socket, open to nginx's workers: a TCP port stays taken for a minute after a stop.
umask 0
setsid fastcgi-mono-server4 --socket=unix:$run/fastcgi.sock \
  --applications="127.0.0.1:8080:/:$top/src,127.0.0.1:8081:/:$top/stubs/AuthenticationService" \
  > "$run/fastcgi.log" 2>&1 < /dev/null &
echo $! > "$run/fastcgi.pid"
nginx -c "$run/nginx.conf"
for i in $(seq 120); do
  curl -sf -o /dev/null http://127.0.0.1:8080/Default.aspx && { echo "The site is at http://127.0.0.1:8080/Default.aspx"; exit 0; }
  sleep 1
done
echo "The site did not answer; see $run/fastcgi.log" >&2
exit 1
