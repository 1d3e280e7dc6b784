#!/usr/bin/env bash
# Starts the program with its stand-ins (stubs/): SQL Server and the ManPlan web service on this
# machine. The database and the web service's state are kept in ./data between runs. Without a
# display the program runs in Xvfb.
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build FreeManPlan.slnx -v q -nologo
mkdir -p data
pids=()
trap 'kill "${pids[@]}" 2>/dev/null || true' EXIT
dotnet stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll --port 14330 --db data/FreeManPlan.sqlite \
  --schema FreeManPlan.Core/sql/FreeManPlan.sql > data/sql.log 2>&1 &
pids+=($!)
dotnet stubs/ManPlanWS/bin/Debug/net10.0/ManPlanWS.dll --urls http://127.0.0.1:8089 --state data/web \
  --login manplan --password manplan --version 2.1.0 > data/web.log 2>&1 &
pids+=($!)
for port in 14330 8089; do
  for i in $(seq 50); do (echo > /dev/tcp/127.0.0.1/$port) 2>/dev/null && break; sleep 0.2; done
done
cd FreeManPlan/bin/Debug/net48
if [ -n "${DISPLAY:-}" ]; then mono FreeManPlan.exe; else xvfb-run -a -s "-screen 0 1280x900x24" mono FreeManPlan.exe; fi
