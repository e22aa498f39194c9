#!/bin/bash
# Builds both programs and their tests, then runs each program's tests in a process of its own
# (OpenCvSharp and LibVLC can't share one). Needs a display in DISPLAY (Xvfb will do).
set -uo pipefail
cd "$(dirname "$0")/.."
export DESKTOP_SESSION=KDE
dotnet build tests/SecureVision.Tests -v q -nologo || exit 1
dotnet build tests/VLC.Tests -v q -nologo || exit 1
consola="$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
pasaron=0 fallaron=0 rc=0
for t in SecureVision VLC; do
    salida=$(cd tests/$t.Tests/bin/Debug/net48 && mono "$consola" $t.Tests.dll -noshadow 2>&1) || rc=1
    echo "$salida"
    read -r total errores fallas < <(echo "$salida" | sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\).*/\1 \2 \3/p')
    pasaron=$((pasaron + ${total:-0} - ${errores:-0} - ${fallas:-0}))
    fallaron=$((fallaron + ${errores:-0} + ${fallas:-0}))
done
echo "$pasaron passed, $fallaron failed"
exit $rc
