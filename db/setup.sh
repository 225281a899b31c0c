#!/usr/bin/env bash
# Starts MariaDB if it is not running, creates the database ralvolio and its user (password
# login over 127.0.0.1) and loads db/ into it when it is new. --fresh gives a fresh copy.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
if ! mariadb-admin ping >/dev/null 2>&1; then
  service mariadb start >/dev/null
fi
if [ "${1:-}" = --fresh ] || [ -z "$(mariadb -N -e "SHOW DATABASES LIKE 'ralvolio'")" ]; then
  mariadb -e "DROP DATABASE IF EXISTS ralvolio; CREATE DATABASE ralvolio;
    CREATE USER IF NOT EXISTS 'ralvolio'@'127.0.0.1' IDENTIFIED BY 'ralvolio';
    GRANT ALL ON ralvolio.* TO 'ralvolio'@'127.0.0.1';"
  cat "$here/schema.sql" "$here/procedures.sql" "$here/seed.sql" | mariadb ralvolio
fi
