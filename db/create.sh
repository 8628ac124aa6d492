#!/usr/bin/env bash
# Creates the database named by $1 (default miletra; one named miletra_test_* is dropped first) with its user miletra/miletra and loads db/schema/*.sql into it.
set -euo pipefail
db=${1:-miletra}
cd "$(dirname "$0")"
# test projects run in parallel: one creation at a time
exec 9>/tmp/miletra-db-create.lock
flock 9
# a test database is made anew each time, from the schema as it stands
case $db in miletra_test_*) mysql -uroot -e "DROP DATABASE IF EXISTS \`$db\`";; esac
mysql -uroot <<SQL
CREATE DATABASE IF NOT EXISTS \`$db\` CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'miletra'@'localhost' IDENTIFIED BY 'miletra';
CREATE USER IF NOT EXISTS 'miletra'@'127.0.0.1' IDENTIFIED BY 'miletra';
GRANT ALL ON *.* TO 'miletra'@'localhost' WITH GRANT OPTION;
GRANT ALL ON *.* TO 'miletra'@'127.0.0.1' WITH GRANT OPTION;
SQL
for f in schema/*.sql; do [ -e "$f" ] && mysql -uroot "$db" < "$f"; done
true
