#!/bin/sh
# Builds every part of the tool set and runs all tests; ends with "N passed, N failed".
set -e
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build ACE.sln -nologo -v quiet
rm -f TestResult.xml
status=0
xvfb-run -a nunit-console -nologo bin/*Tests.dll || status=$?
python3 - <<'PY'
import xml.etree.ElementTree as ET
cases = ET.parse("TestResult.xml").getroot().iter("test-case")
runs = [c for c in cases if c.get("executed") == "True"]
passed = sum(1 for c in runs if c.get("success") == "True")
print("%d passed, %d failed" % (passed, len(runs) - passed))
PY
exit $status
