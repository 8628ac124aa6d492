#!/usr/bin/env bash
# Starts MariaDB on 127.0.0.1:3306 with db/mariadb.cnf, creates the product database `miletra` (user miletra/miletra)
# and loads the schema files db/schema/*.sql in name order. Idempotent.
set -euo pipefail
cd "$(dirname "$0")/../.."
cp db/mariadb.cnf /etc/mysql/mariadb.conf.d/90-miletra.cnf
# a server started by the package install runs without our settings: stop it
if mysqladmin ping --silent >/dev/null 2>&1 && [ "$(mysql -uroot -N -e 'select @@lower_case_table_names')" != 1 ]; then
  mysqladmin -uroot shutdown; sleep 2
fi
if ! mysqladmin ping --silent >/dev/null 2>&1; then
  mkdir -p /run/mysqld && chown mysql:mysql /run/mysqld
  (mysqld_safe > /tmp/mariadb.log 2>&1 &)
  for i in $(seq 60); do mysqladmin ping --silent >/dev/null 2>&1 && break; sleep 1; done
fi
mysqladmin ping --silent >/dev/null
bash db/create.sh
