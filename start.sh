#!/bin/bash
# Starts MaskAsk on http://127.0.0.1:$PORT (8080): fastcgi-mono-server4 behind nginx, serving $ROOT (src).
set -e
cd "$(dirname "$0")"
PORT=${PORT:-8080}
ROOT=$(realpath "${ROOT:-src}")
RUN=$(mktemp -d)
if [ ! -f src/bin/MaskAsk.dll ] || [ -n "$(find src stubs MaskAsk.csproj -newer src/bin/MaskAsk.dll -name '*.cs*')" ]; then
    dotnet build MaskAsk.csproj
fi
[ -f "$ROOT/App_Data/MaskAsk.db" ] || sqlite3 "$ROOT/App_Data/MaskAsk.db" < "$ROOT/App_Data/schema.sql"
sed "s|@PORT@|$PORT|; s|@ROOT@|$ROOT|; s|@RUN@|$RUN|g" nginx.conf > "$RUN/nginx.conf"
trap 'kill $mono $web 2>/dev/null; rm -rf "$RUN"' EXIT
trap 'exit' INT TERM
fastcgi-mono-server4 /applications=/:"$ROOT" /socket=unix:"$RUN/fastcgi.sock" &
mono=$!
nginx -p "$RUN" -c "$RUN/nginx.conf" &
web=$!
echo "MaskAsk: http://127.0.0.1:$PORT/"
wait
