#!/usr/bin/env bash
# Runs the host example against the device stand-in: one socat pty pair per line of devices.xml,
# stubs/Devices/devices.py on the device ends, HostExample on the host ends. Args: [seconds].
set -e
cd "$(dirname "$0")"
dotnet build HostExample/HostExample.csproj -nologo -v q -clp:ErrorsOnly
dir=/tmp/aps-devices
mkdir -p $dir
rm -f $dir/host-example.log   # the log of this run only (the example appends to it)
# Mono's SerialPort cannot open a pty without this shim (stubs/Devices/ptyshim.c).
gcc -shared -fPIC -o $dir/ptyshim.so ../stubs/Devices/ptyshim.c -ldl
pids=()
trap 'kill "${pids[@]}" 2>/dev/null' EXIT
for line in line1 line2 line3; do
  socat pty,raw,echo=0,link=$dir/$line pty,raw,echo=0,link=$dir/$line.dev & pids+=($!)
done
sleep 1
python3 ../stubs/Devices/devices.py devices.xml & pids+=($!)
sleep 1
LD_PRELOAD=$dir/ptyshim.so mono HostExample/bin/Debug/net48/HostExample.exe devices.xml "${1:-16}" $dir/host-example.log
echo "log: $dir/host-example.log"
