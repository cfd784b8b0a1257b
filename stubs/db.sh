#!/usr/bin/env bash
# Stand-in for the shop's MySQL server: MariaDB from Debian on this machine, loaded with CalsaNex2015.sql.
set -e
if [ ! -x /usr/sbin/mariadbd ]; then
    apt-get update -q && DEBIAN_FRONTEND=noninteractive apt-get install -yq mariadb-server >/dev/null
fi
service mariadb status >/dev/null 2>&1 || service mariadb start
mariadb < "$(dirname "$0")/CalsaNex2015.sql"
