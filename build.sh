#!/usr/bin/env bash
# Builds every part and the tests into out/ (out/Bin is the install's Bin folder).
set -e
cd "$(dirname "$0")"
# stubs/mqic: libmqic.so, the stand-in for IBM MQ's mqic.dll, beside the assemblies and the tests
mkdir -p out/Bin out/Tests
gcc -shared -fPIC -O2 -Wall -Wno-format-truncation -o out/Bin/libmqic.so stubs/mqic/mqic.c -lpthread
cp out/Bin/libmqic.so out/Tests/
# stubs/spki1: libspki1.so, the stand-in for the crypto library spki1.dll, beside the assemblies and the tests
gcc -shared -fPIC -O2 -Wall -o out/Bin/libspki1.so stubs/spki1/spki1.c -lgcrypt
cp out/Bin/libspki1.so out/Tests/
dotnet build beltatra.sln -nologo -v q
# 003: Bin/arms.hash, the installed files with their hashes (software check, schema list), made by ArmsHash from out/Bin, out/Xsd
mkdir -p out/Tools && cp out/Bin/libspki1.so out/Tools/
MONO_IOMAP=all mono out/Tools/ArmsHash.exe out >/dev/null
