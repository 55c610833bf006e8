#!/bin/bash
# Builds, starts the site on a fresh database (a copy of src/), runs the tests and stops the site.
set -e
cd "$(dirname "$0")"
dotnet build MaskAsk.csproj
site=$(mktemp -d)
cp -r src "$site"
rm -f "$site"/src/App_Data/*.db*
export PORT=${PORT:-8090} ROOT=$site/src
./start.sh &
trap "kill $!; rm -rf $site" EXIT
for i in $(seq 120); do curl -sf -o /dev/null "http://127.0.0.1:$PORT/login.aspx" && break; sleep 1; done
MASKASK_URL=http://127.0.0.1:$PORT/ MASKASK_DB=$ROOT/App_Data/MaskAsk.db dotnet test tests
