#!/usr/bin/env bash
# Stops what host/start.sh started (MariaDB keeps running) and waits until those processes have ended.
run=/tmp/ralvolio
pids=$(cat "$run/nginx.pid" "$run/fastcgi.pid" 2>/dev/null)
[ -f "$run/nginx.pid" ] && nginx -c "$run/nginx.conf" -s stop 2>/dev/null
[ -f "$run/fastcgi.pid" ] && kill "$(cat "$run/fastcgi.pid")" 2>/dev/null
for pid in $pids; do
  while kill -0 "$pid" 2>/dev/null && ! grep -qs ") Z" "/proc/$pid/stat"; do sleep 0.2; done
done
rm -f "$run/nginx.pid" "$run/fastcgi.pid" "$run/fastcgi.sock"
exit 0
