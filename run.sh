#!/usr/bin/env bash
# Builds everything, starts the stand-ins (SQL Server, APS server, card-reader server) and the
# program under Mono, under Xvfb when there is no display. Arguments go to the program:
#   ./run.sh [LOGIN PASSWORD | translate]
# The database is the file $APS_DB (default ./aps.db), created from 003_APSAdministratorVIS/Database
# on the first start; the SQL stand-in listens on 127.0.0.1:$APS_SQL_PORT (default 14330).
# With a display, the first start asks for the server as the program does (type the address
# printed below, user sa, password sa), then the login (seeded operator admin / admin).
# Without a display nobody can answer: the server is stored in the settings as the server
# dialog would store it, the card reader is pointed at the stand-in, and the program logs in
# as admin / admin.
set -e
cd "$(dirname "$0")"
root=$PWD
port=${APS_SQL_PORT:-14330}
db=${APS_DB:-$root/aps.db}
cs="Data Source=127.0.0.1,$port;Initial Catalog=APS;User ID=sa;Password=sa"
export MONO_IOMAP=all
# Mono plays the message boxes' sounds through ALSA and spins for ever without a sound card: use ALSA's null device.
if [ ! -d /dev/snd ]; then
	export ALSA_CONFIG_PATH=${TMPDIR:-/tmp}/aps-null-alsa.conf
	printf 'pcm.!default { type null }\nctl.!default { type hw card 0 }\n' > "$ALSA_CONFIG_PATH"
fi

dotnet build APS.sln -nologo -v q -clp:ErrorsOnly

pids=()
trap 'kill "${pids[@]}" 2>/dev/null' EXIT
dotnet stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll --port "$port" --db "$db" --schema 003_APSAdministratorVIS/Database &
pids+=($!)
for i in $(seq 100); do (exec 3<>/dev/tcp/127.0.0.1/"$port") 2>/dev/null && break; sleep 0.2; done
mono stubs/ApsServer/bin/Debug/net48/ApsServer.exe --connection "$cs" &
pids+=($!)
mono stubs/MicroreaderServer/bin/Debug/net48/MicroreaderServer.exe --port 10001 &
pids+=($!)
echo "SQL Server stand-in: 127.0.0.1,$port (sa / sa), database $db"

exe=003_APSAdministratorVIS/bin/Debug/net48/APSAdministrator.VIS.exe
if [ -z "$DISPLAY" ]; then
	cfg=${XDG_CONFIG_HOME:-$HOME/.config}/APSAdministrator.VIS/APSAdministrator.VIS.config.xml
	if [ ! -f "$cfg" ]; then
		mkdir -p "$(dirname "$cfg")"
		cat > "$cfg" <<EOF
<Configuration>
  <Section Owner="IDDatabase" Name="Database"><add key="ConnectionString" value="$cs" /></Section>
  <Section Owner="MainWindow" Name="Environment"><add key="MicroReaderServerAddress" value="127.0.0.1" /><add key="MicroReaderServerPort" value="10001" /><add key="MicroReaderEnabled" value="True" /></Section>
</Configuration>
EOF
	fi
	[ $# -eq 0 ] && set -- admin admin
	xvfb-run -a -s "-screen 0 1280x1024x24" mono "$exe" "$@"
else
	mono "$exe" "$@"
fi
