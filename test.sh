#!/usr/bin/env bash
# Builds the program and its tests, then runs the tests under mono and Xvfb.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build tests/FenreVan.Tests/FenreVan.Tests.csproj
cd tests/FenreVan.Tests/bin/Debug/net48
# the tests get their own settings and temp folders, apart from a Designer in use
export TMPDIR=$(mktemp -d) XDG_CONFIG_HOME=$(mktemp -d)
MONO_IOMAP=all xvfb-run -a mono "$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe" FenreVan.Tests.dll -parallel none
