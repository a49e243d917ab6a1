#!/bin/sh
# Stand-in for serial ports COMn: one socat pseudo-terminal pair per number, linked as
# DIR/COMn (the port the program opens by its relative name "COMn") and DIR/COMn.peer (the
# device at the other end of the cable). A pty pair ends when one side is closed by its last
# user, so a sleeping holder keeps each side open while the program opens and closes the port.
# Prints the process ids (socat and holders), one a line; kill them to remove the ports.
# Mono needs bin/libmodemshim.so preloaded to open them (see modemshim.c).
# Usage: comports.sh DIR N [N...]
set -e
dir=$(cd "$1" && pwd); shift
for n in "$@"; do
	rm -f "$dir/COM$n" "$dir/COM$n.peer"
	socat pty,raw,echo=0,link="$dir/COM$n" pty,raw,echo=0,link="$dir/COM$n.peer" </dev/null >/dev/null 2>&1 &
	echo $!
	i=0
	while [ ! -e "$dir/COM$n" ] || [ ! -e "$dir/COM$n.peer" ]; do
		i=$((i + 1)); [ $i -le 100 ] || { echo "socat did not create $dir/COM$n" >&2; exit 1; }
		sleep 0.05
	done
	sleep 1000000 <"$dir/COM$n" >/dev/null 2>&1 &
	echo $!
	sleep 1000000 <"$dir/COM$n.peer" >/dev/null 2>&1 &
	echo $!
done
