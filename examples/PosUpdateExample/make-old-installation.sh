#!/usr/bin/env bash
# Makes an old installation as a user has it, and the freshly unpacked new one, for the example:
#   make-old-installation.sh OLD NEW STORE [VERSION]
# STORE is the store API stand-in's address without scheme (e.g. 127.0.0.1:18210); VERSION the old client's
# version (default 4.66.2.300, older than the upgrade's 4.66.2.346).
set -euo pipefail
old=$1 new=$2 store=$3 version=${4:-4.66.2.300}
rm -rf "$old" "$new"
mkdir -p "$old"/{PosDB,Plugins,productImages,Logs,UserInfo} "$new"/Plugins
echo "old plug-in" > "$old/Plugins/Scale.dll"
echo "picture" > "$old/productImages/1001.png"
echo "remembered cashier" > "$old/UserInfo/user.json"
echo "reader driver" > "$old/Mwic_32.dll"
echo "2026-12-12 09:00:01 INFO client started" > "$old/Logs/20261212.log"
echo "new client" > "$new/PosTouch.exe"
echo "new plug-in" > "$new/Plugins/Scale.dll"
sqlite3 "$old/PosDB/posDB.db" <<SQL
CREATE TABLE owner (account TEXT, version TEXT, isMaster INTEGER, password TEXT, UserId TEXT, type INTEGER,
  company TEXT, createdDatetime TEXT, tel TEXT);
INSERT INTO owner VALUES (' shop01 ', '$version', 1, 'x', '20001', 0, 'Corner Shop', '2024-03-01 08:00:00', '555-0100');
CREATE TABLE areaDomainConfig (contextPath TEXT, port INTEGER, domain TEXT);
INSERT INTO areaDomainConfig VALUES ('/pos/', 8443, '$store/store'), ('/newupgrade', 443, '$store');
CREATE TABLE product (uid INTEGER PRIMARY KEY, name TEXT, price REAL);
INSERT INTO product VALUES (1001, 'Tea', 3.5), (1002, 'Bread', 2.0);
CREATE TABLE hangOrder (uid INTEGER PRIMARY KEY, tableName TEXT, amount REAL);
INSERT INTO hangOrder VALUES (1, 'A1', 7.0), (2, 'B2', 2.0);
CREATE TABLE pendingorder (uid INTEGER PRIMARY KEY, amount REAL, remark TEXT);
INSERT INTO pendingorder VALUES (10, 5.5, 'call back');
CREATE TABLE pendingorderitem (uid INTEGER PRIMARY KEY, orderUid INTEGER, productUid INTEGER, quantity REAL);
INSERT INTO pendingorderitem VALUES (100, 10, 1001, 1), (101, 10, 1002, 1);
SQL
sqlite3 "$old/PosDB/Sync.db" "CREATE TABLE syncVersion (tableName TEXT, version INTEGER); INSERT INTO syncVersion VALUES ('product', 42);"
