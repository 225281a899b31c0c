#!/usr/bin/env bash
# The test command: builds, gives the tests a fresh seeded database, starts the site with the
# sign-in stand-in (host/start.sh), runs the tests and stops what it started.
set -euo pipefail
top=$(cd "$(dirname "$0")/.." && pwd)
mariadb-admin ping >/dev/null 2>&1 && db_was_running=1 || db_was_running=0
cleanup() {
  "$top/host/stop.sh"
  [ "$db_was_running" = 1 ] || service mariadb stop >/dev/null
}
trap cleanup EXIT
"$top/host/start.sh" --fresh
dotnet test "$top/tests/RalvoLio.Tests.csproj" --no-build
