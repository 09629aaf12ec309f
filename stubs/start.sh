#!/bin/sh
# Starts DLP under Mono, after the README's build; needs an X display (DISPLAY).
#   stubs/start.sh           DLP itself
#   stubs/start.sh logging   the logging application stand-in, which hosts DLP in its own process
# The Explorer stand-in (stubs/explorer) goes on PATH. DLP's second-start check looks for another
# process named DLP, and Mono names a process after its runtime binary, so DLP runs on a copy of
# the runtime named DLP, as DLP.exe runs as the process DLP on Windows.
set -e
top=$(cd "$(dirname "$0")/.." && pwd)
export PATH="$top/stubs/explorer:$PATH"
if [ "$1" = logging ]; then
    exec mono "$top/stubs/LoggingApplication/bin/Debug/net48/LoggingApplication.exe"
fi
bin="$top/QuaneLin.DLP/bin/Debug/net48"
if [ ! -x "$bin/DLP" ]; then
    runtime=$(readlink -f "$(command -v mono)")
    ln -f "$runtime" "$bin/DLP" 2>/dev/null || cp "$runtime" "$bin/DLP"
fi
exec "$bin/DLP" "$bin/DLP.exe"
