#!/bin/bash
# Stand-in for the BPI unit, for tests and trials: the line without the program.
# Usage: stubs/line.sh <program-end-path> [line-file]
# Makes a socat pty pair whose program end is linked at <program-end-path> (open it there, with
# LD_PRELOAD=stubs/build/pty_modem.so for Mono's SerialPort) and serves the other end with
# BPI_Stub from line-file (default stubs/line.txt). Runs in the foreground until killed or until
# socat or the stand-in ends; then stops both. Builds the stand-in and the .so when missing or
# older than their source.
set -e
here=$(cd "$(dirname "$0")" && pwd)
prog_end=${1:?usage: line.sh <program-end-path> [line-file]}
line=$(readlink -f "${2:-$here/line.txt}")
exe=$here/BPI_Stub/bin/Release/net48/BPI_Stub.exe
so=$here/build/pty_modem.so
[ ! -e "$prog_end" ] || [ -L "$prog_end" ] || { echo "line.sh: $prog_end is not a link, not replacing it" >&2; exit 1; }

[ "$exe" -nt "$here/BPI_Stub/BPI_Stub.cs" ] || dotnet build "$here/BPI_Stub/BPI_Stub.csproj" -c Release -nologo -v q >&2
[ "$so" -nt "$here/pty_modem.c" ] || { mkdir -p "$here/build"; gcc -shared -fPIC -o "$so" "$here/pty_modem.c" -ldl; }

unit_end=$(mktemp -u /tmp/bpi_unit.XXXXXX)
pids=
trap 'kill $pids 2>/dev/null; wait' EXIT
trap 'exit 143' TERM INT HUP

socat pty,raw,echo=0,link="$prog_end" pty,raw,echo=0,link="$unit_end" & pids=$!
for i in $(seq 50); do [ -e "$unit_end" ] && [ -e "$prog_end" ] && break; sleep 0.1; done
mono "$exe" "$unit_end" "$line" & pids="$pids $!"
wait -n
