#!/usr/bin/env bash
# Starts the site at http://127.0.0.1:8080/ until stopped: the SQL Server, mail and Google stand-ins, the ASP.NET host
# (fastcgi-mono-server4 on src/) and nginx in front of it. Build first (README).
set -euo pipefail
cd "$(dirname "$0")"
root=$PWD
mkdir -p run/tmp
# The Google stand-in's certificate for 127.0.0.1, added to Mono's trust store (the GData client always calls the
# feeds over HTTPS).
if [ ! -s run/google.crt ]; then
  openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=127.0.0.1/OU=Google stand-in $(date +%s)$RANDOM" -addext subjectAltName=IP:127.0.0.1 \
    -keyout run/google.key -out run/google.crt 2>/dev/null
  cert-sync run/google.crt >/dev/null
fi
[ -s src/App_Data/aspnetdb.sqlite ] || sqlite3 src/App_Data/aspnetdb.sqlite < db/aspnetdb.sql
trap 'kill $(jobs -p) 2>/dev/null; wait' EXIT INT TERM
dotnet stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll 14330 run/PetAppointments.db db/schema.sql &
dotnet stubs/Smtp/bin/Debug/net10.0/Smtp.dll 2525 src/App_Data/mail &
dotnet stubs/Google/bin/Debug/net10.0/Google.dll 8090 443 run/google.json stubs/Google/gazetteer.csv run/google.crt run/google.key &
(cd src && MONO_IOMAP=all exec fastcgi-mono-server4 /applications=/:"$root/src" /socket=tcp:127.0.0.1:9000) &
nginx -p "$root/run" -c "$root/host/nginx.conf" &
wait -n
