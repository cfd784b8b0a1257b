#!/usr/bin/env bash
# Stand-in for the shop's MySQL server: MariaDB from Debian on this machine, loaded with CalsaNex2015.sql.
set -e
if [ ! -x /usr/sbin/mariadbd ]; then
    apt-get update -q && DEBIAN_FRONTEND=noninteractive apt-get install -yq mariadb-server >/dev/null
fi
conf=/etc/mysql/mariadb.conf.d/99-elnora-tls.cnf
if [ ! -f "$conf" ]; then
    # AppSettings asks for TLS (SslMode=Required): the stand-in gets a self-signed certificate, as MySQL makes its own
    openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj /CN=127.0.0.1 \
        -keyout /etc/mysql/elnora-key.pem -out /etc/mysql/elnora-cert.pem 2>/dev/null
    chown mysql /etc/mysql/elnora-key.pem
    printf '[mariadbd]\nssl_cert=/etc/mysql/elnora-cert.pem\nssl_key=/etc/mysql/elnora-key.pem\n' > "$conf"
    service mariadb stop >/dev/null 2>&1 || true
fi
service mariadb status >/dev/null 2>&1 || service mariadb start
mariadb < "$(dirname "$0")/CalsaNex2015.sql"
