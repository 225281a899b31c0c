#!/usr/bin/env bash
# Starts MariaDB if it is not running, creates the database ralvolio and its user (password
# login over 127.0.0.1) and loads db/ into it when it has no tables. --fresh reloads it.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
if ! mariadb-admin ping >/dev/null 2>&1; then
  service mariadb start >/dev/null
fi
mariadb -e "CREATE DATABASE IF NOT EXISTS ralvolio;
  CREATE USER IF NOT EXISTS 'ralvolio'@'127.0.0.1' IDENTIFIED BY 'ralvolio';
  GRANT ALL ON ralvolio.* TO 'ralvolio'@'127.0.0.1';"
if [ "${1:-}" = --fresh ] || [ -z "$(mariadb -N ralvolio -e 'SHOW TABLES')" ]; then
  cat "$here/schema.sql" "$here/procedures.sql" "$here/seed.sql" | mariadb ralvolio
fi
