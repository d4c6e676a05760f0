#!/usr/bin/env bash
# Builds everything and runs the tests under Mono on an X display (its own Xvfb and window
# manager when none is given), with the Mono registry and HOME in a temporary folder.
set -eu
cd "$(dirname "$0")/.."
dotnet build tests/DorvoTor.Tests.csproj -v q -nologo
runner=$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe
if [ -z "${DISPLAY:-}" ]; then
	n=91
	while [ -e /tmp/.X$n-lock ]; do n=$((n + 1)); done
	Xvfb :$n -screen 0 1280x1024x24 >/dev/null 2>&1 & xvfb=$!
	export DISPLAY=:$n
	sleep 1
	# openbox without the minimise animation, so a restored window is in place at once
	echo '<openbox_config xmlns="http://openbox.org/3.4/rc"><theme><animateIconify>no</animateIconify></theme></openbox_config>' > /tmp/openbox-rc.xml
	openbox --config-file /tmp/openbox-rc.xml >/dev/null 2>&1 & wm=$!
	trap 'kill $wm $xvfb' EXIT
fi
tmp=$(mktemp -d)
export HOME=$tmp MONO_REGISTRY_PATH=$tmp/registry MONO_IOMAP=all
cd tests/bin/Debug/net48
rc=0
mono "$runner" DorvoTor.Tests.dll -xml results.xml "$@" || rc=$?
grep -o '<assembly [^>]*>' results.xml | sed -E 's/.* passed="([0-9]+)" failed="([0-9]+)" skipped="([0-9]+)".*/\1 passed, \2 failed, \3 skipped/'
exit $rc
