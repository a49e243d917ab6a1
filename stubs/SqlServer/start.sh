#!/bin/bash
# Starts the stand-in for Microsoft SQL Server: PostgreSQL (installed where missing), the role and database that
# bin/SqlServer.exe.config names, schema.sql in it, then bin/SqlServer.exe (the TDS listener) in the background,
# and waits until it accepts connections. Run it as root after the build. Its output: /tmp/sqlserver-stand-in.log.
set -e
here="$(cd "$(dirname "$0")" && pwd)"
bin="$here/../../bin"
config="$bin/SqlServer.exe.config"
[ -f "$config" ] || { echo "$config is missing: build stubs/SqlServer/SqlServer.csproj first" >&2; exit 1; }
setting() { sed -n "s/.*key=\"$1\" value=\"\([^\"]*\)\".*/\1/p" "$config"; }
part() { setting PostgreSql | tr ';' '\n' | sed -n "s/^$1=//p"; }
port="$(setting Port)"; port="${port:-1433}"
database="$(part Database)"; user="$(part Username)"; password="$(part Password)"

if ! ls /etc/postgresql/*/main >/dev/null 2>&1; then
    apt-get update -q && apt-get install -y -q postgresql
fi
version="$(ls /etc/postgresql | sort -n | tail -1)"
pg_ctlcluster "$version" main start >/dev/null 2>&1 || true
for i in $(seq 60); do runuser -u postgres -- pg_isready -q -h 127.0.0.1 && break; sleep 1; done

runuser -u postgres -- psql -q -v ON_ERROR_STOP=1 -v user="$user" -v password="$password" -v database="$database" <<'SQL'
SELECT format('CREATE ROLE %I LOGIN', :'user') WHERE NOT EXISTS (SELECT FROM pg_roles WHERE rolname = :'user') \gexec
SELECT format('ALTER ROLE %I PASSWORD %L', :'user', :'password') \gexec
SELECT format('CREATE DATABASE %I OWNER %I', :'database', :'user') WHERE NOT EXISTS (SELECT FROM pg_database WHERE datname = :'database') \gexec
SQL
PGPASSWORD="$password" PGOPTIONS="-c client_min_messages=warning" psql -q -v ON_ERROR_STOP=1 -h 127.0.0.1 -U "$user" -d "$database" -f "$here/schema.sql"

listening() { (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null; }
if ! listening; then
    (cd "$bin" && MONO_IOMAP=all nohup mono SqlServer.exe >/tmp/sqlserver-stand-in.log 2>&1 &) >/dev/null 2>&1 </dev/null
fi
for i in $(seq 60); do
    if listening; then
        echo "SQL Server stand-in on 127.0.0.1:$port (PostgreSQL database $database, user $user)"
        exit 0
    fi
    sleep 1
done
echo "SQL Server stand-in did not start; see /tmp/sqlserver-stand-in.log" >&2
exit 1
