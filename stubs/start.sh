#!/bin/bash
# Starts one board stand-in (board.py) on /dev/ttyUSB0, then the configuration tool under Mono, both
# in privdev.sh's private /dev, the tool under xvfb-run where there is no display. The stand-in
# ends with the tool. Usage: stubs/start.sh [--settings FILE] [--video RATE]  (options of board.py)
stubs=$(cd "$(dirname "$0")" && pwd)
exec "$stubs/privdev.sh" bash -c '
    stubs=$0
    python3 "$stubs/board.py" ttyUSB0 "$@" &
    trap "kill $!" EXIT
    while [ ! -e /dev/ttyUSB0 ]; do sleep 0.1; done
    tool="$stubs/../src/bin/Debug/net48/TorleTro.exe"
    if [ -n "$DISPLAY" ]; then mono "$tool"; else xvfb-run -a mono "$tool"; fi' "$stubs" "$@"
