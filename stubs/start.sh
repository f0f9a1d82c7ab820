#!/usr/bin/env bash
# Builds the updater and the stand-ins, lays out dist/install (the updater beside the stand-in
# program, from stubs/sample/install) and dist/server (the stand-in update server's data, from
# stubs/sample/server, with Go.exe and O_Pluss.dll built at 2.0.0.0), starts the stand-in update
# server on 127.0.0.1:8642 and runs the updater against it. Arguments go to the updater.
set -eu
cd "$(dirname "$0")/.."
port=8642
rm -rf dist
build() { dotnet build -nologo -v q "$@" >/dev/null; }
build src/Update.csproj -o dist/install
build stubs/Go/Go.csproj -o dist/install
build stubs/O_Pluss/O_Pluss.csproj -o dist/install/Libraries
build stubs/Go/Go.csproj -p:FileVersion=2.0.0.0 -p:IntermediateOutputPath=obj/v2/ -o dist/server/files
build stubs/O_Pluss/O_Pluss.csproj -p:FileVersion=2.0.0.0 -p:IntermediateOutputPath=obj/v2/ -o dist/server/files
touch dist/install/Ionic.Zip.dll dist/install/System.Data.SQLite.dll
cp -r stubs/sample/install/. dist/install/
cp -r stubs/sample/server/. dist/server/
python3 stubs/update-server.py dist/server $port &
trap 'kill $!' EXIT
MONO_IOMAP=all http_proxy=http://127.0.0.1:$port mono dist/install/Update.exe "$@"
