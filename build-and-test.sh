#!/bin/sh
# Builds every part of the tool set and runs all tests; ends with "N passed, N failed".
# Each test assembly runs in its own nunit-console process: a process has one IPC port.
set -e
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build ACE.sln -nologo -v quiet
mkdir -p bin/results
rm -f bin/results/*.xml
status=0
for tests in bin/*Tests.dll; do
    xvfb-run -a nunit-console -nologo "$tests" -xml="bin/results/$(basename "$tests" .dll).xml" || status=1
done
python3 - <<'PY'
import glob, xml.etree.ElementTree as ET
runs = [c for f in glob.glob("bin/results/*.xml") for c in ET.parse(f).getroot().iter("test-case")
        if c.get("executed") == "True"]
passed = sum(1 for c in runs if c.get("success") == "True")
print("%d passed, %d failed" % (passed, len(runs) - passed))
PY
exit $status
