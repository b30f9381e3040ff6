#!/usr/bin/env bash
# Builds and serves the site on 127.0.0.1: nginx -> fastcgi-mono-server4 -> src/, PostgreSQL for the data.
#   bash run.sh start   build, create role, database and sample data where missing, serve until Ctrl-C
#   bash run.sh test    build, load a fresh schema and the sample data, serve, run the tests, stop
# It ends only the processes it started (PostgreSQL too, where it started it).
set -euo pipefail
mode=${1:-start}
top=$(cd "$(dirname "$0")" && pwd)
port=${PORT:-8080}
fcgi_port=${FCGI_PORT:-9000}
db=rinds
work=$(mktemp -d /tmp/rinds.XXXXXX)
chmod 755 "$work"
pids=()
pg_started=""

cleanup() {
    for pid in "${pids[@]}"; do kill "$pid" 2>/dev/null || true; done
    if [ -n "$pg_started" ]; then pg_ctlcluster $pg_started stop || true; fi
}
trap cleanup EXIT
trap 'exit 130' INT TERM

su_psql() { runuser -u postgres -- psql -v ON_ERROR_STOP=1 -qAt "$@"; }
rinds_psql() { PGPASSWORD=rinds psql -v ON_ERROR_STOP=1 -q -h 127.0.0.1 -U rinds -d "$db" "$@"; }

# PostgreSQL
read -r pg_version pg_name pg_port pg_status _ < <(pg_lsclusters -h | head -n 1)
if [ "$pg_status" != "online" ]; then
    pg_ctlcluster "$pg_version" "$pg_name" start
    pg_started="$pg_version $pg_name"
fi
[ "$(su_psql -c "SELECT 1 FROM pg_roles WHERE rolname = 'rinds'")" = 1 ] || su_psql -c "CREATE ROLE rinds LOGIN PASSWORD 'rinds'"
if [ "$mode" = test ]; then
    su_psql -c "DROP DATABASE IF EXISTS $db WITH (FORCE)"
fi
if [ "$(su_psql -c "SELECT 1 FROM pg_database WHERE datname = '$db'")" != 1 ]; then
    su_psql -c "CREATE DATABASE $db OWNER rinds"
    rinds_psql -c "CREATE SCHEMA rinds" -f "$top/db/schema.sql" -f "$top/db/data.sql"
fi

# Build
dotnet build "$top/src/Web.csproj" -nologo -v q

# Web server
fastcgi-mono-server4 /applications=/:"$top/src" /socket=tcp:127.0.0.1:$fcgi_port > "$work/fastcgi.log" 2>&1 &
pids+=($!)
cat > "$work/nginx.conf" <<CONF
user root;
worker_processes 1;
daemon off;
pid $work/nginx.pid;
error_log $work/nginx-error.log;
events {}
http {
    access_log off;
    client_body_temp_path $work/body;
    fastcgi_temp_path $work/fastcgi;
    proxy_temp_path $work/proxy;
    uwsgi_temp_path $work/uwsgi;
    scgi_temp_path $work/scgi;
    server {
        listen 127.0.0.1:$port;
        root $top/src;
        location = / { rewrite ^ /signin.aspx last; }
        location / {
            fastcgi_pass 127.0.0.1:$fcgi_port;
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
        }
    }
}
CONF
nginx -c "$work/nginx.conf" &
pids+=($!)

url="http://127.0.0.1:$port/"
for _ in $(seq 1 120); do
    if curl -fs -o /dev/null "${url}signin.aspx"; then break; fi
    sleep 1
done
if ! curl -fs -o /dev/null "${url}signin.aspx"; then
    echo "the site did not answer at $url"; tail -n 30 "$work"/*.log; exit 1
fi

if [ "$mode" = test ]; then
    status=0
    SITE_URL=$url dotnet test "$top/tests/RindsWeb.Tests.csproj" -nologo | tee "$work/test.log" || status=$?
    summary=$(grep -E "Failed: +[0-9]+, Passed: +[0-9]+" "$work/test.log" | tail -n 1)
    [ -z "$summary" ] || echo "$(sed -E 's/.*Passed: +([0-9]+).*/\1/' <<<"$summary") passed, $(sed -E 's/.*Failed: +([0-9]+).*/\1/' <<<"$summary") failed"
    exit $status
else
    echo "Serving $url (logs in $work); Ctrl-C stops it."
    wait
fi
