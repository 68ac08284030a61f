#!/usr/bin/env bash
# Starts the IxleMex web service here: builds when needed, then the SQL Server stand-in on
# 127.0.0.1:1433 (database src/App_Data/IxleMex.db, made from src/App_Data/IxleMex.sql when missing),
# Debian's fastcgi-mono-server4 for the web root on 127.0.0.1:9000 and Debian's nginx on
# 127.0.0.1:8080 in front of it. Ctrl-C stops all three.
set -euo pipefail
repo=$(cd "$(dirname "$0")/.." && pwd)
web=$repo/src
export STI_PRINT_DIR=${STI_PRINT_DIR:-$repo/prints}
mkdir -p "$STI_PRINT_DIR" /tmp/ixlemex-nginx

dotnet build "$web/IxleMex.csproj" -nologo -v q
dotnet build "$repo/stubs/SqlServer/SqlServer.csproj" -nologo -v q

pids=()
stop() { trap - INT TERM EXIT; kill "${pids[@]}" 2>/dev/null || true; wait 2>/dev/null || true; }
trap stop INT TERM EXIT

log=/tmp/ixlemex-sqlserver.log
dotnet "$repo/stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll" 1433 "$web/App_Data/IxleMex.db" "$web/App_Data/IxleMex.sql" > "$log" 2>&1 &
pids+=($!)
for _ in $(seq 60); do grep -q listening "$log" && break; sleep 1; done
grep -q listening "$log" || { cat "$log"; exit 1; }

(cd "$web" && exec fastcgi-mono-server4 /applications=/:"$web" /socket=tcp:127.0.0.1:9000) &
pids+=($!)
nginx -p "$web/" -c "$repo/deploy/nginx.conf" &
pids+=($!)

echo "IxleMex service: http://127.0.0.1:8080/IxleMex.asmx"
echo "Print files (STI_PRINT_DIR): $STI_PRINT_DIR"
wait
