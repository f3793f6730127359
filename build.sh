#!/usr/bin/env bash
# Builds every part and the tests into out/ (out/Bin is the install's Bin folder).
set -e
cd "$(dirname "$0")"
dotnet build beltatra.sln -nologo -v q
# stubs/spki1: the stand-in for the native crypto library spki1.dll (Mono finds libspki1.so beside the assemblies).
for d in out/Bin out/Tests; do mkdir -p "$d"; gcc -shared -fPIC -O2 -o "$d/libspki1.so" stubs/spki1/spki1.c -lgcrypt; done
