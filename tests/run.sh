#!/usr/bin/env bash
# Builds the solution and runs the xunit tests under Mono inside Xvfb; the tests start their own ESQ
# server replacement. Ends with a "N passed, N failed" line.
set -eu
root=$(cd "$(dirname "$0")/.." && pwd)
dotnet build "$root/QuateVo.sln" -nologo -v q
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
log=$(mktemp)
status=0
# The add-in's registry values go to a throwaway home, not the user's.
home=$(mktemp -d)
HOME="$home" MONO_IOMAP=all xvfb-run -a mono "$runner" "$root/tests/QuateVo.Tests/bin/Debug/net48/QuateVo.Tests.dll" -parallel none 2>&1 | tee "$log" || status=$?
summary=$(grep -o 'Total: [0-9]*, Errors: [0-9]*, Failed: [0-9]*, Skipped: [0-9]*' "$log" | tail -1)
rm -rf "$log" "$home"
[ -n "$summary" ] || { echo "0 passed, 1 failed"; exit 1; }
set -- $(echo "$summary" | tr -dc '0-9 ')
echo "$(( $1 - $2 - $3 - $4 )) passed, $(( $2 + $3 )) failed"
[ "$status" -eq 0 ] && [ "$(( $2 + $3 ))" -eq 0 ]
