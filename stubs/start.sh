#!/bin/bash
# Starts the program against the BPI stand-in: stubs/start.sh [line-file]
# The program's end of the line is /dev/ttyUSB0 (BPI_PORT=path changes it): pick it in Settings.
# Builds what is missing; stops the line (socat, stand-in) when the program exits.
set -e
here=$(cd "$(dirname "$0")" && pwd)
root=$(dirname "$here")
port=${BPI_PORT:-/dev/ttyUSB0}
exe=$root/src/bin/Release/net48/UCD_Win.exe

dotnet build "$root/src/UCD_Win.csproj" -c Release -nologo -v q

"$here/line.sh" "$port" "${1:-$here/line.txt}" & line_pid=$!
trap 'kill $line_pid 2>/dev/null; wait' EXIT
while [ ! -e "$port" ]; do kill -0 $line_pid 2>/dev/null || exit 1; sleep 0.1; done

cd "$root"
ALSA_CONFIG_PATH=$here/asound.conf MONO_IOMAP=all LD_PRELOAD="$here/build/pty_modem.so" mono "$exe"
