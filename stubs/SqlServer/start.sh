#!/usr/bin/env bash
# Stand-in for the program's SQL Server: starts a private MariaDB server on 127.0.0.1 only, with
# its data in a temporary folder, and loads the schema (src/Database/Aquarium.sql) into the
# database "misario". Table names and their aliases match whatever their letter case, as in SQL
# Server. Run again while it is up, it only loads the schema afresh.
# The library reaches it through the [Database] section of Misario.ini (see README.md).
set -euo pipefail
port=${SQLSERVER_STANDIN_PORT:-33306}
here=$(cd "$(dirname "$0")" && pwd)
schema="$here/../../src/Database/Aquarium.sql"
client=(mariadb --protocol=TCP -h 127.0.0.1 -P "$port" -u misario -pmisario)

if ! "${client[@]}" -e "SELECT 1" >/dev/null 2>&1; then
  data=$(mktemp -d /tmp/sqlserver-standin.XXXXXX)
  mariadb-install-db --no-defaults --datadir="$data/db" --auth-root-authentication-method=normal --lower-case-table-names=1 --user="$(id -un)" >"$data/install.log" 2>&1
  (setsid mariadbd --no-defaults --datadir="$data/db" --socket="$data/mysqld.sock" --pid-file="$data/mysqld.pid" \
     --bind-address=127.0.0.1 --port="$port" --user="$(id -un)" --skip-name-resolve --lower-case-table-names=1 \
     --character-set-server=utf8mb4 --collation-server=utf8mb4_general_ci >"$data/server.log" 2>&1 &)
  for _ in $(seq 1 60); do
    mariadb-admin --no-defaults --socket="$data/mysqld.sock" -u root ping >/dev/null 2>&1 && break
    sleep 1
  done
  mariadb --no-defaults --socket="$data/mysqld.sock" -u root <<SQL
CREATE DATABASE IF NOT EXISTS misario CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;
CREATE USER IF NOT EXISTS 'misario'@'127.0.0.1' IDENTIFIED BY 'misario';
GRANT ALL PRIVILEGES ON misario.* TO 'misario'@'127.0.0.1';
SQL
  echo "SQL Server stand-in: MariaDB on 127.0.0.1:$port, data in $data"
fi
"${client[@]}" misario < "$schema"
echo "SQL Server stand-in: schema loaded"
