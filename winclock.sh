#!/usr/bin/env bash
# Builds WinClock, then runs all its tests under Xvfb (./winclock.sh test) or starts the clock on
# the current X display (./winclock.sh start). Windows programs and Win32 come from stubs/.
set -euo pipefail
cd "$(dirname "$0")"
# Windows always has the per-user Run key that the Options dialog reads.
mkdir -p ~/.mono/registry/CurrentUser/software/microsoft/windows/currentversion/run
export PATH="$PWD/stubs/bin:$PATH"
case "${1:-start}" in
  test)
    dotnet build tests/WinClock.Tests.csproj -c Release
    XDG_CONFIG_HOME=$(mktemp -d) xvfb-run -a -s "-screen 0 1280x800x24" \
      mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
      tests/bin/Release/net48/WinClock.Tests.dll -parallel none -appdomains denied "${@:2}"
    ;;
  start)
    dotnet build GalleTor.Host/WinClock.csproj -c Release
    # Linux fonts in place of the Windows fonts the forms name (stubs/fonts).
    export FONTCONFIG_FILE="$PWD/stubs/fonts/fonts.conf"
    exec mono GalleTor.Host/bin/Release/net48/WinClock.exe
    ;;
  *)
    echo "usage: $0 test|start" >&2
    exit 2
    ;;
esac
