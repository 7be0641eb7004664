#!/bin/bash
# Starts the error report page: fastcgi-mono-server4 behind Apache httpd, both on 127.0.0.1.
# Usage: run-service.sh REPORTS_FOLDER [PORT]   (PORT defaults to 8088; fastcgi listens on PORT+1000)
# Both run in the background; stop them with: kill $(cat WORK/*.pid)  (WORK is printed below).
set -e
if [ -z "$1" ]; then echo "usage: $0 REPORTS_FOLDER [PORT]" >&2; exit 2; fi
HERE=$(cd "$(dirname "$0")" && pwd)
REPORTS=$(realpath -m "$1")
PORT=${2:-8088}
FCGI_PORT=$((PORT + 1000))
DLL="$HERE/bin/Debug/net48/ErrorReportingService.dll"
[ -f "$DLL" ] || dotnet build "$HERE/ErrorReportingService.csproj" >&2

WORK=$(mktemp -d "${TMPDIR:-/tmp}/error-report-service.XXXXXX")
mkdir -p "$WORK/site/bin"
cp "$HERE/site/ErrorReport.aspx" "$WORK/site/"
cp "$DLL" "$WORK/site/bin/"
sed "s|key=\"ReportsFolder\" value=\"[^\"]*\"|key=\"ReportsFolder\" value=\"$REPORTS\"|" "$HERE/site/web.config" > "$WORK/site/web.config"
sed -e "s|@WORK@|$WORK|g" -e "s|@PORT@|$PORT|g" -e "s|@FCGI_PORT@|$FCGI_PORT|g" "$HERE/apache.conf.template" > "$WORK/apache.conf"

fastcgi-mono-server4 /applications=/:"$WORK/site" /socket=tcp:127.0.0.1:$FCGI_PORT > "$WORK/fastcgi.log" 2>&1 &
echo $! > "$WORK/fastcgi.pid"
/usr/sbin/apache2 -f "$WORK/apache.conf" -X > "$WORK/apache.log" 2>&1 &
# Apache writes apache.pid itself.

# Wait until fastcgi-mono-server4 and Apache accept connections.
for p in $FCGI_PORT $PORT; do
	for i in $(seq 100); do
		(exec 3<>/dev/tcp/127.0.0.1/$p) 2>/dev/null && break
		sleep 0.1
	done
done
echo "Work folder: $WORK (stop with: kill \$(cat $WORK/*.pid))"
echo "http://127.0.0.1:$PORT/ErrorReport.aspx"
