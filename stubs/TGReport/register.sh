#!/usr/bin/env bash
# Makes the report viewer stand-in look installed to TG-RenreTra under Mono: sets the registry
# value that clsTGRsupport.OpenTGR reads (HKLM <uninstall key>, "Inno Setup: App Path") to this
# folder's bin/, which holds TGReport/TGReport.exe once built, and creates %ProgramData%/TGReport Data.
# Run it with ProgramData set as for the program (see README.md). Needs mono's csharp (mono-devel).
set -eu
here=$(cd "$(dirname "$0")" && pwd)
: "${ProgramData:?set ProgramData as for the program}"
# The key is taken from the program's source, so that both name the same one.
key=$(grep -o 'SOFTWARE\\WOW6432Node[^"]*' "$here/../../src/TG_RenreTra/clsTGRsupport.cs")
csharp -e "Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@\"$key\").SetValue(\"Inno Setup: App Path\", \"$here/bin\");"
mkdir -p "$ProgramData/TGReport Data"
echo "registered: $here/bin/TGReport/TGReport.exe"
