#!/usr/bin/env bash
# Lays out an install from the build: ROOT/Bin (out/Bin) and the data files the jobs need: ROOT/Cfg, ROOT/Xsd (the schemas, listed with Bin in Bin/arms.hash).
# What the program writes on first run (arms.cfg, counters, user lists, logs) it writes itself.
# usage: bash install.sh [ROOT]   (default: ./install)
set -e
cd "$(dirname "$0")"
root=$(realpath -m "${1:-install}")
mkdir -p "$root/Bin" "$root/Cfg"
cp -a out/Bin/. "$root/Bin/"
cp Cfg/storage.desc "$root/Cfg/"
cp -a Cfg/PrnPrm "$root/Cfg/"
cp -a out/Xsd "$root/"
# The exchange folders of the default configuration: the gates read and write them, and create none.
mkdir -p "$root"/Exg/{snd,rcv,inc,out,info} "$root"/Exg/{ufebs,own,swift,swiftmx,agent}/{cli,chk} \
  "$root"/Exg/{own,swift,swiftmx}/clisb "$root"/Exg/iso/cli
echo "$root"
