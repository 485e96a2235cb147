#!/usr/bin/env bash
# Builds every project and runs the tests under Mono (windows under Xvfb); the last line is "N passed, N failed".
set -e
cd "$(dirname "$0")"
# Mono plays the message boxes' sounds through ALSA and spins for ever without a sound card: use ALSA's null device.
if [ ! -d /dev/snd ]; then
	export ALSA_CONFIG_PATH=${TMPDIR:-/tmp}/aps-null-alsa.conf
	printf 'pcm.!default { type null }\nctl.!default { type hw card 0 }\n' > "$ALSA_CONFIG_PATH"
fi
dotnet build APS.sln -nologo -v q -clp:ErrorsOnly
set +e
runner=$(ls "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
run() { if [ -z "$DISPLAY" ]; then xvfb-run -a -s "-screen 0 1280x1024x24" "$@"; else "$@"; fi; }
log=$(mktemp)
run mono "$runner" tests/bin/Debug/net48/APS.Tests.dll -noshadow -noappdomain -parallel none "$@" | tee "$log"
rc=${PIPESTATUS[0]}
line=$(grep -E 'Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+, Skipped: [0-9]+' "$log" | tail -1; rm -f "$log")
total=$(sed -E 's/.*Total: ([0-9]+).*/\1/' <<<"$line"); errors=$(sed -E 's/.*Errors: ([0-9]+).*/\1/' <<<"$line")
failed=$(sed -E 's/.*Failed: ([0-9]+).*/\1/' <<<"$line"); skipped=$(sed -E 's/.*Skipped: ([0-9]+).*/\1/' <<<"$line")
echo "$((total - failed - skipped)) passed, $((failed + errors)) failed"
exit $rc
