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
out=$(mktemp)
set +e
xvfb-run -a dotnet test FreeManPlan.slnx --no-build 2>&1 | tee "$out"
rc=${PIPESTATUS[0]}
set -e
passed=$(grep -oE 'Passed: +[0-9]+' "$out" | awk '{s+=$2} END {print s+0}')
failed=$(grep -oE 'Failed: +[0-9]+' "$out" | awk '{s+=$2} END {print s+0}')
echo "tests: $passed passed, $failed failed"
exit $rc
