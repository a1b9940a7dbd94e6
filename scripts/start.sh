#!/usr/bin/env bash
# Starts what the program needs and then the program: PostgreSQL on 127.0.0.1, the outside-host
# stand-ins of stubs/hosts (stopped again when the program stops), and the web host on
# http://127.0.0.1:5000.
set -e
cd "$(dirname "$0")/.."
bash scripts/postgres.sh
su postgres -c "psql -qtAc \"select 1 from pg_database where datname='epracownik'\"" | grep -q 1 \
  || su postgres -c "createdb epracownik"
/usr/bin/python3 stubs/hosts/run.py &
stubs=$!
trap 'kill $stubs 2>/dev/null' EXIT
cd ePracownik && dotnet run "$@"
