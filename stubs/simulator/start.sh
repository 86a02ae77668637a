#!/usr/bin/env bash
# Builds and starts one of the programs on the current display, with the stand-ins of stubs/ laid out:
#   bash stubs/simulator/start.sh launcher   a stand-in simulator install with two versions under the
#       launcher's output folder (Simulators/), and FH-SimulatorLauncher.ini pointing at it where
#       there is none; the stand-in programs log to simulator.log in their version folder.
#   bash stubs/simulator/start.sh simulator  the simulator host's Release_x64/FactoryData/CommonData/
#       CommonSetting.ini beside the simulator, where there is none.
set -eu
cd "$(dirname "$0")/../.."
export MONO_IOMAP=all
utf16() { printf '\xff\xfe'; printf '%b' "$1" | iconv -f UTF-8 -t UTF-16LE; }
case "${1:-}" in
launcher)
	dotnet build -v q -nologo src/FHV7AI_Launcher/FHV7AI_Launcher.csproj
	dotnet build -v q -nologo stubs/simulator/simulator.csproj
	out=$PWD/src/FHV7AI_Launcher/bin/Debug/net48
	for v in "6.50 2021 CentralizedManager.exe" "7.10 2023"; do
		set -- $v
		dir=$out/Simulators/V$1
		mkdir -p "$dir"
		utf16 "[Version]\r\nMachine=FH\r\nVersion=$1\r\nDate=$2\r\n" > "$dir/Version.ini"
		for exe in FZ-CoreRA.exe FZ-RemoteOperator.exe ${3:-}; do
			cp stubs/simulator/bin/Debug/net48/simulator.exe "$dir/$exe"
		done
	done
	[ -f "$out/FH-SimulatorLauncher.ini" ] || utf16 "[Simulator]\r\nDir=$out/Simulators\r\n" > "$out/FH-SimulatorLauncher.ini"
	exec mono "$out/FHV7AI_Launcher.exe" ;;
simulator)
	dotnet build -v q -nologo src/FHV7AI_Simulator/FHV7AI_Simulator.csproj
	out=$PWD/src/FHV7AI_Simulator/bin/Debug/net48
	mkdir -p "$out/Release_x64/FactoryData/CommonData"
	cp -n stubs/simulator/CommonSetting.ini "$out/Release_x64/FactoryData/CommonData/"
	exec mono "$out/FHV7AI_Simulator.exe" ;;
*)
	echo "usage: bash stubs/simulator/start.sh launcher|simulator" >&2
	exit 2 ;;
esac
