#!/usr/bin/env bash
# Stops what host/start.sh started (MariaDB keeps running).
run=/tmp/ralvolio
[ -f "$run/nginx.pid" ] && nginx -c "$run/nginx.conf" -s stop 2>/dev/null
[ -f "$run/fastcgi.pid" ] && kill "$(cat "$run/fastcgi.pid")" 2>/dev/null
rm -f "$run/nginx.pid" "$run/fastcgi.pid"
exit 0
