#!/bin/bash
# The README's test command: builds the program, the BPI stand-in and the tests, then runs every
# test under Xvfb (started here when no DISPLAY is set) with the stand-in's LD_PRELOAD library, so
# that Mono opens a pseudo-terminal as a COM port. Each port test starts a line of its own.
set -e
root=$(cd "$(dirname "$0")/.." && pwd)
cd "$root"
dotnet build tests/UCD_Win.Tests/UCD_Win.Tests.csproj -c Release -nologo -v q
dotnet build stubs/BPI_Stub/BPI_Stub.csproj -c Release -nologo -v q
mkdir -p stubs/build
gcc -shared -fPIC -o stubs/build/pty_modem.so stubs/pty_modem.c -ldl

if [ -z "$DISPLAY" ]; then
    display=$(mktemp)
    Xvfb -displayfd 5 -screen 0 1024x768x24 5>"$display" 2>/dev/null & xvfb=$!
    trap 'kill $xvfb; wait $xvfb' EXIT
    while [ ! -s "$display" ]; do kill -0 $xvfb || exit 1; sleep 0.1; done
    export DISPLAY=:$(cat "$display")
fi
# Settings the tests save stay out of the user's own
export XDG_DATA_HOME=$(mktemp -d)
export ALSA_CONFIG_PATH=$root/stubs/asound.conf
runner=${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe
MONO_IOMAP=all LD_PRELOAD=$root/stubs/build/pty_modem.so mono "$runner" \
    tests/UCD_Win.Tests/bin/Release/net48/UCD_Win.Tests.dll -noshadow "$@" | tee /tmp/ucd_tests.log
rc=${PIPESTATUS[0]}
awk '/Total: /{gsub(",",""); t=$3; e=$5; f=$7; s=$9; print t-e-f-s " passed, " e+f " failed, " s " skipped"}' /tmp/ucd_tests.log
exit $rc
