#!/usr/bin/env bash
# The one test command: builds the solution, starts the stand-ins (stubs/) on a fresh
# database and state, runs the tests under Mono and Xvfb, and stops the stand-ins.
set -euo pipefail
cd "$(dirname "$0")/.."
export MONO_IOMAP=all
dotnet build FreeManPlan.slnx -v q -nologo
state=$(mktemp -d)
pids=()
trap 'kill "${pids[@]}" 2>/dev/null || true; rm -rf "$state"' EXIT
dotnet stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll --port 14330 --db "$state/FreeManPlan.sqlite" \
  --schema FreeManPlan.Core/sql/FreeManPlan.sql > "$state/sql.log" 2>&1 &
pids+=($!)
dotnet stubs/ManPlanWS/bin/Debug/net10.0/ManPlanWS.dll --urls http://127.0.0.1:8089 --state "$state/web" \
  --login manplan --password manplan --version 2.1.0 > "$state/web.log" 2>&1 &
pids+=($!)
export FREEMANPLAN_WEB_STATE="$state/web"
for port in 14330 8089; do
  for i in $(seq 50); do (echo > /dev/tcp/127.0.0.1/$port) 2>/dev/null && break; sleep 0.2; done
done
out=$(mktemp)
set +e
timeout 2400 xvfb-run -a dotnet test FreeManPlan.slnx --no-build 2>&1 | tee "$out"
rc=${PIPESTATUS[0]}
set -e
passed=$(grep -oE 'Passed: +[0-9]+' "$out" | awk '{s+=$2} END {print s+0}')
failed=$(grep -oE 'Failed: +[0-9]+' "$out" | awk '{s+=$2} END {print s+0}')
echo "tests: $passed passed, $failed failed"
exit $rc
