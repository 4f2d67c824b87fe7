#!/usr/bin/env bash
# Starts OBDANEX as the point-of-sale program does: ./start.sh 0 (import from a G-DATA file) or ./start.sh 1 (from the cloud).
# Builds it if needed, starts the SQL Server stand-in (a fresh data folder unless DATA=folder is given) and the cloud
# stand-in when they are not running, points RPOS7PATH of the program's settings at its own folder (where the build
# puts MIT\MasterImportTool.exe), and stops what it started when the program exits.
set -e
cd "$(dirname "$0")"
bin=$PWD/src/bin/Debug
[ -f "$bin/OBDANEX.exe" ] || dotnet build OBDANEX.sln >/dev/null
ini=$bin/RPOS7.ini
sql_port=$(sed -n 's/^SERVER=.*,//p' "$ini")
cloud_port=$(sed -n 's|.*<URL>http://127.0.0.1:\([0-9]*\)/.*|\1|p' "$bin/GDATA_Config.xml")
started=()
trap '[ ${#started[@]} -eq 0 ] || kill "${started[@]}"' EXIT
listening() { (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null; }
if ! listening "$sql_port"; then
  python3 stubs/sqlserver/server.py --port "$sql_port" --data "${DATA:-$(mktemp -d)}" --password "$(sed -n 's/^PASSWORD=//p' "$ini")" &
  started+=($!)
fi
if ! listening "$cloud_port"; then
  python3 stubs/cloud/serve.py "$cloud_port" 2>/dev/null &
  started+=($!)
fi
for _ in $(seq 50); do listening "$sql_port" && listening "$cloud_port" && break; sleep 0.2; done
sed -i "s|^RPOS7PATH=.*|RPOS7PATH=$bin|" "$ini"
cd "$bin" && MONO_IOMAP=all mono OBDANEX.exe "${1:-0}"
