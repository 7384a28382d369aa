#!/usr/bin/env bash
# ralvenia: builds the site and the SQL Server stand-in, then
#   ./run.sh test   runs the tests on a fresh database (db/ plus tests/data/), then stops everything;
#   ./run.sh start  serves the site at http://127.0.0.1:8080/ until Ctrl-C.
# It installs what is missing: Debian's mono-devel, mono-fastcgi-server4, libgdiplus and nginx-light.
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$PWD
RUN=$ROOT/.run
SITE_PORT=8080 FCGI_PORT=9000 SQL_PORT=14330   # SQL_PORT is the one src/web.config names
mode=${1:-}
[ "$mode" = test ] || [ "$mode" = start ] || { echo "usage: ./run.sh test|start" >&2; exit 2; }

packages="mono-devel mono-fastcgi-server4 libgdiplus nginx-light"
if ! dpkg -s $packages >/dev/null 2>&1; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y $packages
fi

# One run at a time on this machine: the ports are fixed.
exec 9>/tmp/ralvenia-run.lock
flock 9

dotnet build src/ralvenia.csproj -nologo -v q
dotnet build stubs/SqlServer/SqlServer.csproj -nologo -v q

mkdir -p "$RUN"
pids=()
stop() { for p in "${pids[@]}"; do kill "$p" 2>/dev/null || true; done; wait 2>/dev/null || true; }
trap stop EXIT
port_free() { ! (exec 3<>/dev/tcp/127.0.0.1/$1) 2>/dev/null || { echo "port $1 is taken by another process" >&2; exit 1; }; }
wait_port() { for _ in $(seq 1 120); do (exec 3<>/dev/tcp/127.0.0.1/$1) 2>/dev/null && return 0; sleep 0.5; done; echo "port $1 did not open" >&2; exit 1; }

if [ "$mode" = test ]; then
  db=$RUN/test.db; rm -f "$db"; scripts="db tests/data"
else
  db=$RUN/ralvenia.db; scripts="db"
fi
for p in $SQL_PORT $FCGI_PORT $SITE_PORT; do port_free $p; done
dotnet stubs/SqlServer/bin/SqlServer.dll $SQL_PORT "$db" $scripts > "$RUN/sqlserver.log" 2>&1 & pids+=($!)
wait_port $SQL_PORT

MONO_IOMAP=all fastcgi-mono-server4 /applications=/:"$ROOT/src/" /socket=tcp:127.0.0.1:$FCGI_PORT \
  > "$RUN/fastcgi.log" 2>&1 & pids+=($!)
wait_port $FCGI_PORT

sed -e "s|@RUN@|$RUN|g" -e "s|@ROOT@|$ROOT|g" -e "s|@SITE_PORT@|$SITE_PORT|g" -e "s|@FCGI_PORT@|$FCGI_PORT|g" \
  nginx.conf.in > "$RUN/nginx.conf"
nginx -c "$RUN/nginx.conf" -g 'daemon off;' & pids+=($!)
wait_port $SITE_PORT

if [ "$mode" = test ]; then
  SITE_URL=http://127.0.0.1:$SITE_PORT/ dotnet test tests/SiteTests.csproj -nologo "${@:2}"
else
  echo "ralvenia at http://127.0.0.1:$SITE_PORT/ (Ctrl-C stops it)"
  wait "${pids[0]}"
fi
