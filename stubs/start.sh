#!/usr/bin/env bash
# Starts FlashBurner with the stand-in for Windows and the bridge devices, from the directory that
# holds the stand-in diskpart.exe.
set -e
stubs=$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)
dotnet build "$stubs/../src/FlashBurner/FlashBurner.csproj" -v q -nologo
. "$stubs/env.sh"
cd "$stubs/build"
exec mono "$stubs/../src/FlashBurner/bin/Debug/net48/FlashBurner.exe"
