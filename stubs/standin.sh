#!/bin/sh
# Stand-in for the programs that the launcher starts (cncnet5.exe, RedAlertConfig.exe,
# RedAlertEditorLauncher.exe, edwin.exe), which are not part of this project: each name is a link
# to this script, which appends the name it was started by and its arguments to started.log in
# its own folder.
printf '%s %s\n' "$(basename "$0")" "$*" >> "$(dirname "$0")/started.log"
