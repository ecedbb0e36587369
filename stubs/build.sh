#!/usr/bin/env bash
# Builds the stand-in for Windows into stubs/build: libwinstub.so from winstub.c, linked as
# libsetupapi.so, libkernel32.so and libhid.so, which Mono loads for those DLLs; and diskpart.exe,
# whose file version the disk test reads from its start directory.
set -e
stubs=$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)
out="$stubs/build"
mkdir -p "$out"
if [ ! -f "$out/libwinstub.so" ] || [ "$stubs/winstub.c" -nt "$out/libwinstub.so" ]; then
    gcc -shared -fPIC -O2 -Wall -o "$out/libwinstub.so" "$stubs/winstub.c" -lpthread
fi
for dll in setupapi kernel32 hid; do
    ln -sf libwinstub.so "$out/lib$dll.so"
done
if [ ! -f "$out/diskpart.exe" ] || [ "$stubs/diskpart.cs" -nt "$out/diskpart.exe" ]; then
    mcs -nologo -out:"$out/diskpart.exe" "$stubs/diskpart.cs"
fi
