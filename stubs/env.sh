# The stand-in's environment, sourced by start.sh and by the README's test command: builds the
# stand-in, points Mono at it and at the devices file, and makes the stand-in volume's root.
stubs=$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)
bash "$stubs/build.sh" || return 1
export LD_LIBRARY_PATH="$stubs/build${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}"
# Mono's own config maps kernel32.dll to the process's global symbols, so the stand-in is preloaded.
export LD_PRELOAD="$stubs/build/libwinstub.so${LD_PRELOAD:+ $LD_PRELOAD}"
export PATH="$stubs/bin:$PATH"
export MONO_IOMAP=all
export SystemDrive="$stubs/build"
export STUB_DEVICES="${STUB_DEVICES:-$stubs/devices.txt}"
# The disk test reaches the volume mounted at "/" as "/:\", which is /:/ under MONO_IOMAP.
mkdir -p "/:" 2>/dev/null || echo "stubs/env.sh: cannot make /: (the stand-in volume's root); the disk test needs it, so make it as root" >&2
