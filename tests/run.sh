#!/bin/bash
# Builds the program, the imager stand-in and the tests, then runs the tests under Xvfb in a
# fresh folder that is their HOME (HKCU), MONO_REGISTRY_PATH (HKLM) and working folder, where
# each test's stand-in gets a pty pair from socat: COM1 for the program, imager for itself.
set -e
root=$(cd "$(dirname "$0")/.." && pwd)
xbuild /nologo /verbosity:quiet "$root/IdentImage.sln"
export HOME=$(mktemp -d)
export MONO_REGISTRY_PATH=$HOME/registry
cd "$HOME"
status=0
LD_PRELOAD=$root/stubs/bin/libptyioctl.so xvfb-run -a -s "-screen 0 1280x1024x24" \
    nunit-console -nologo -labels -domain=None "$root/tests/bin/IdentImage.Tests.dll" "$@" || status=$?
if [ -f TestResult.xml ]; then
    read total errors failures < <(sed -n 's/.*<test-results [^>]*total="\([0-9]*\)" errors="\([0-9]*\)" failures="\([0-9]*\)".*/\1 \2 \3/p' TestResult.xml)
    echo "$((total - errors - failures)) passed, $((errors + failures)) failed"
fi
exit $status
