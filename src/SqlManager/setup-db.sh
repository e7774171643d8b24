#!/usr/bin/env bash
# Creates the role sqlmanager, the database named by $1 (default sqlmanager) and the tables of
# Schema.sql in it, where they are missing. Needs a running PostgreSQL on this machine.
set -euo pipefail
db=${1:-sqlmanager}
here=$(cd "$(dirname "$0")" && pwd)
as_postgres() { if [ "$(id -un)" = postgres ]; then "$@"; elif [ "$(id -u)" = 0 ]; then su postgres -c "$(printf '%q ' "$@")"; else sudo -u postgres "$@"; fi; }
as_postgres psql -qtAc "SELECT 1 FROM pg_roles WHERE rolname='sqlmanager'" | grep -q 1 ||
  as_postgres psql -qc "CREATE ROLE sqlmanager LOGIN PASSWORD 'sqlmanager'"
as_postgres psql -qtAc "SELECT 1 FROM pg_database WHERE datname='$db'" | grep -q 1 ||
  as_postgres createdb -O sqlmanager "$db"
PGPASSWORD=sqlmanager psql -q -h localhost -U sqlmanager -d "$db" -f "$here/Schema.sql"
