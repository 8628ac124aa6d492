#!/usr/bin/env bash
# Builds the whole solution and runs every test project; ends with one "N passed, N failed" line.
set -uo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all DOTNET_CLI_TELEMETRY_OPTOUT=1 DOTNET_NOLOGO=1
# the hosts started by tests watch no config files: parallel test runs reach the inotify instance limit otherwise
export DOTNET_hostBuilder__reloadConfigOnChange=false
dotnet build Miletra.sln -v q -nologo -clp:ErrorsOnly || exit 1
log=$(mktemp)
dotnet test Miletra.sln --no-build -v m -nologo 2>&1 | tee "$log"
rc=${PIPESTATUS[0]}
passed=$(grep -oE 'Passed: +[0-9]+' "$log" | grep -oE '[0-9]+' | awk '{s+=$1} END {print s+0}')
failed=$(grep -oE 'Failed: +[0-9]+' "$log" | grep -oE '[0-9]+' | awk '{s+=$1} END {print s+0}')
echo "Tests: ${passed:-0} passed, ${failed:-0} failed"
exit $rc
