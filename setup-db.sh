#!/usr/bin/env bash
# Sets MariaDB up for VELRAREN: installs it from Debian's packages where it is missing, starts it,
# and creates the program's database, the tests' database and the user that appsettings.json names.
set -euo pipefail
if [ ! -x /usr/sbin/mariadbd ]; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y mariadb-server
fi
service mariadb start || service mariadb restart
mariadb -uroot <<'SQL'
CREATE DATABASE IF NOT EXISTS velraren CHARACTER SET utf8mb4;
CREATE DATABASE IF NOT EXISTS velraren_tests CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'velraren'@'localhost' IDENTIFIED BY 'velraren';
GRANT ALL PRIVILEGES ON velraren.* TO 'velraren'@'localhost';
GRANT ALL PRIVILEGES ON velraren_tests.* TO 'velraren'@'localhost';
FLUSH PRIVILEGES;
SQL
