#!/usr/bin/env bash
# Builds the site and serves it on http://127.0.0.1:$PORT/ (default 8080) with fastcgi-mono-server4 behind nginx.
set -e
cd "$(dirname "$0")"
PORT=${PORT:-8080}
FCGI_PORT=${FCGI_PORT:-$((PORT + 1))}
dotnet build src -nologo -v q
mkdir -p src/Files src/Video .run
[ -f src/App_Data/MovieDB.sqlite ] || sqlite3 src/App_Data/MovieDB.sqlite < src/App_Data/MovieDB.sql
sed -e "s|@PORT@|$PORT|; s|@FCGI_PORT@|$FCGI_PORT|; s|@ROOT@|$PWD/src|; s|@RUN@|$PWD/.run|" nginx.conf > .run/nginx.conf
fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:$FCGI_PORT &
trap 'kill $!' EXIT
nginx -p "$PWD/.run" -c nginx.conf -e stderr
