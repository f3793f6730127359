#!/usr/bin/env bash
# Builds every part and the tests into out/ (out/Bin is the install's Bin folder).
set -e
cd "$(dirname "$0")"
dotnet build beltatra.sln -nologo -v q
