#!/bin/bash
# Runs a command (the configuration tool, its tests, board stand-ins) in a private /dev of its own
# mount namespace, which holds none of this machine's serial ports: only the /dev/ttyUSB<n> links
# that board stand-ins (board.py) make there. ptyioctl.so, built here when missing, is preloaded so
# that Mono can open those pseudo-terminals. Needs root. Usage: stubs/privdev.sh COMMAND [ARGS...]
set -e
stubs=$(cd "$(dirname "$0")" && pwd)
[ -f "$stubs/ptyioctl.so" ] || gcc -shared -fPIC -O2 -o "$stubs/ptyioctl.so" "$stubs/ptyioctl.c" -ldl
export LD_PRELOAD="$stubs/ptyioctl.so"
exec unshare -m --propagation private bash -c '
    set -e
    dev=$(mktemp -d)
    mount -t tmpfs -o mode=755 tmpfs "$dev"
    for node in null zero random urandom tty full; do
        touch "$dev/$node"
        mount --bind "/dev/$node" "$dev/$node"
    done
    mkdir "$dev/pts" "$dev/shm"
    mount -t devpts -o newinstance,ptmxmode=0666 devpts "$dev/pts"
    ln -s pts/ptmx "$dev/ptmx"
    mount -t tmpfs -o mode=1777 tmpfs "$dev/shm"
    ln -s /proc/self/fd "$dev/fd"
    mount --move "$dev" /dev
    rmdir "$dev"
    exec "$@"' privdev "$@"
