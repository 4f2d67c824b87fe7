#!/usr/bin/env bash
# Builds OBDANEX with its stand-ins and tests, then runs the tests under Xvfb once for each start mode (0 file, 1 cloud).
set -e
cd "$(dirname "$0")"
dotnet build OBDANEX.sln -nologo -v q
failed=0
for mode in 0 1; do
  MONO_IOMAP=all xvfb-run -a -s "-screen 0 1024x768x24" mono tests/OBDANEX.Tests/bin/Debug/net48/OBDANEX.Tests.exe $mode || failed=1
done
exit $failed
