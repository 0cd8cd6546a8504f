#!/usr/bin/env bash
# Starts the SQL Server stand-in, the FastCGI server and nginx; the site is then at
# http://127.0.0.1:8080/Default.aspx. NEWS_DB names the database file (default news.db here).
# Ctrl-C stops all three.
set -e
cd "$(dirname "$0")"
trap 'kill $(jobs -p) 2>/dev/null' EXIT
dotnet stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll "${NEWS_DB:-news.db}" NewsSystem.SQLServerDAL/NewsSystem.sql &
fastcgi-mono-server4 --applications=/:"$PWD/NewsSystem.Web" --socket=tcp:127.0.0.1:9000 &
nginx -p "$PWD/" -c nginx.conf -g "daemon off;" &
wait
