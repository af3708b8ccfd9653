#!/usr/bin/env bash
# The test command (run as root): installs PostgreSQL 15 if missing, starts it with a fresh
# database xmlbhyt made from db/schema.sql, starts the stand-in server of stubs/Servers on
# 127.0.0.1:5115, builds the program and runs the tests.
set -euo pipefail
cd "$(dirname "$0")"

if [ ! -x /usr/lib/postgresql/15/bin/postgres ]; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y postgresql-15
fi
pg_lsclusters -h | grep -q '^15 main' || pg_createcluster 15 main
pg_ctlcluster 15 main start 2>/dev/null || true
for i in $(seq 60); do pg_isready -q -h 127.0.0.1 -p 5432 && break; sleep 1; done
# The settings of src/config.txt: user postgres, password postgres, database xmlbhyt.
su postgres -c "psql -q -c \"ALTER USER postgres PASSWORD 'postgres'\""
su postgres -c "dropdb --if-exists xmlbhyt && createdb xmlbhyt"
su postgres -c "psql -q -v ON_ERROR_STOP=1 -d xmlbhyt" < db/schema.sql

dotnet build stubs/Servers/Servers.csproj
(cd stubs/Servers && exec dotnet bin/Debug/net10.0/Servers.dll --urls http://127.0.0.1:5115) > "${TMPDIR:-/tmp}/xmlbhyt-servers.log" 2>&1 &
SERVER=$!
trap 'kill $SERVER 2>/dev/null || true' EXIT
for i in $(seq 60); do curl -sf http://127.0.0.1:5115/xml/version > /dev/null && break; sleep 1; done

dotnet build src/XMLBHYT.csproj
dotnet test tests/XMLBHYT.Tests.csproj
