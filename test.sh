#!/usr/bin/env bash
# The one test command (README): installs what a new machine lacks, builds everything
# (the native stand-ins in stubs/ included) and runs the tests under Mono.
set -euo pipefail
cd "$(dirname "$0")"
need=()
command -v mono >/dev/null || need+=(mono-complete)
command -v gcc >/dev/null || need+=(gcc)
command -v make >/dev/null || need+=(make)
[ -e /usr/include/sqlite3.h ] || need+=(libsqlite3-dev)
command -v Xvfb >/dev/null || need+=(xvfb xauth)
if [ ${#need[@]} -gt 0 ]; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${need[@]}" >/dev/null
fi
export MONO_IOMAP=all
make -C stubs
dotnet build Backend.sln -nologo -v:q
dotnet test tests/Tests.csproj --no-build -nologo 2>&1 | tee /tmp/backend-test.log
# The plain closing line: "N passed, N failed".
sed -n 's/.*Failed: *\([0-9]*\), Passed: *\([0-9]*\).*/tests: \2 passed, \1 failed/p' /tmp/backend-test.log | tail -n 1
