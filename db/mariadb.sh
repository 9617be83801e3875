#!/usr/bin/env bash
# Starts a private MariaDB on 127.0.0.1:3306 (data in .run/mariadb) and creates the suite's
# databases and the user selnorex/selnorex from db/schema.sql. Safe to run again.
set -e
cd "$(dirname "$0")/.."
RUN=$PWD/.run/mariadb
mkdir -p "$RUN"
if ! mariadb-admin --socket="$RUN/sock" ping >/dev/null 2>&1; then
  [ -d "$RUN/data/mysql" ] || mariadb-install-db --user=root --datadir="$RUN/data" --auth-root-authentication-method=socket --lower-case-table-names=1 >"$RUN/install.log" 2>&1
  mariadbd --user=root --datadir="$RUN/data" --socket="$RUN/sock" --port=3306 --bind-address=127.0.0.1 \
    --pid-file="$RUN/pid" --log-error="$RUN/err.log" --skip-log-bin --lower-case-table-names=1 >/dev/null 2>&1 &
  for i in $(seq 1 80); do mariadb-admin --socket="$RUN/sock" ping >/dev/null 2>&1 && break; sleep 0.25; done
fi
mariadb --socket="$RUN/sock" < db/schema.sql
