#!/usr/bin/env bash
# Runs the xunit tests under Mono (call it under xvfb-run where there is no screen).
set -e
cd "$(dirname "$0")"
export MONO_IOMAP=all
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
mono "$runner" out/Tests/beltatra.Tests.dll -noshadow -parallel none "$@"
