#!/usr/bin/env bash
# Builds everything and runs all tests under Mono inside a virtual screen. The tests get a home and
# a machine registry of their own, so the registry of the person running them stays untouched. A
# dialog left open by a fault would block the run; the timeout ends it.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build All.slnx -nologo -v q
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
scratch=$(mktemp -d)
trap 'rm -rf "$scratch"' EXIT
cd tests/bin/Debug/net48
HOME="$scratch" MONO_REGISTRY_PATH="$scratch/machine" MONO_IOMAP=all \
  timeout 1200 xvfb-run -a -s "-screen 0 800x600x24" mono "$runner" Tests.dll -parallel none "$@" </dev/null
