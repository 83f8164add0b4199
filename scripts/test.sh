#!/bin/bash
# Installs what is missing, starts MariaDB with the tests' user, builds and runs the tests.
set -e
cd "$(dirname "$0")/.."
packages="mono-devel libmono-system-windows-forms4.0-cil libmono-system-management4.0-cil xvfb xauth mariadb-server mariadb-client libsqlite3-0"
missing=""
for p in $packages; do dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"; done
if [ -n "$missing" ]; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y $missing
fi

if ! mysqladmin ping >/dev/null 2>&1; then
    mkdir -p /run/mysqld && chown mysql:mysql /run/mysqld
    (mysqld_safe >/dev/null 2>&1 &)
    for i in $(seq 60); do mysqladmin ping >/dev/null 2>&1 && break; sleep 1; done
fi
mysql -e "CREATE USER IF NOT EXISTS 'fleet'@'127.0.0.1' IDENTIFIED BY 'fleet'; GRANT ALL ON *.* TO 'fleet'@'127.0.0.1';"

export MONO_EVENTLOG_TYPE="local:$(mktemp -d)"
export ALSA_CONFIG_PATH="$PWD/scripts/alsa-null.conf"
# A test that hangs is ended after 5 minutes and named, rather than the whole run timing out unnamed.
timeout 1800 xvfb-run -a dotnet test tests/DalraLix.Tests --blame-hang-timeout 5m --blame-hang-dump-type none
