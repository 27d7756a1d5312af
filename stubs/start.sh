#!/bin/bash
# Starts the program together with the imager stand-in, joined by a pseudo-terminal pair.
#     bash stubs/start.sh TEXT...      (the texts the stand-in decodes, in turn)
# Its working folder (RUN_DIR, by default ./run) holds the COM1 end of the pair, the stand-in's
# end (imager), its imager.settings and the HKLM registry (MONO_REGISTRY_PATH) where the
# stand-in lists itself as a USB CDC port.
set -e
root=$(cd "$(dirname "$0")/.." && pwd)
xbuild /nologo /verbosity:quiet "$root/IdentImage.sln"
mkdir -p "${RUN_DIR:=$root/run}" && cd "$RUN_DIR"
export MONO_REGISTRY_PATH=$RUN_DIR/registry
socat pty,raw,echo=0,link=COM1 pty,raw,echo=0,link=imager & socat_pid=$!
while [ ! -e COM1 ] || [ ! -e imager ]; do sleep 0.1; done
mono "$root/stubs/bin/Imager.exe" imager "$@" & imager_pid=$!
LD_PRELOAD=$root/stubs/bin/libptyioctl.so mono "$root/src/bin/IdentImage.exe" || true
kill $imager_pid 2>/dev/null || true
wait $imager_pid 2>/dev/null || true
kill $socat_pid
