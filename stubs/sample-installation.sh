#!/usr/bin/env bash
# STAND-IN for an installation of the JaldeNia products (a Word add-in with JaldeNia.cfg, and
# JaldeNia+ with configuration.txt), which can't run here. It writes SAMPLE DATA ONLY, for the
# current user under Mono, so that the migration utility has tools to list: the Word STARTUP folder
# with JaldeNia.dotm and JaldeNia.loc, JaldeNia.cfg and files beside it, the JaldeNia+ install
# location with its loader files, JaldeNia+'s configuration.txt and profiles, and registry values
# of tools of both products (under Mono: files below $HOME/.mono/registry).
# Usage: bash stubs/sample-installation.sh [HOME folder to lay it out in; default $HOME]
set -euo pipefail
export HOME="${1:-$HOME}"
appdata="${XDG_CONFIG_HOME:-$HOME/.config}"
startup="$appdata/Microsoft/Word/STARTUP"
v3="$HOME/Documents/JaldeNia"
plus_install="$HOME/.local/share/JaldeNia+"
mkdir -p "$startup" "$v3/Correction Lists" "$plus_install" "$appdata/JaldeNia+/Symbolizer Profiles"

touch "$startup/JaldeNia.dotm"
printf '%s\r\n' "$v3/JaldeNia.cfg" > "$startup/JaldeNia.loc"
printf '[Main]\r\nSymbols=sample symbols\r\nQuotes=sample quotes\r\nWarnCheckTranslation=1\r\n[EN-FR]\r\nTerm1=terme1\r\nTerm2=terme2\r\n' \
  | iconv -f UTF-8 -t UTF-16LE | { printf '\xff\xfe'; cat; } > "$v3/JaldeNia.cfg"
echo "sample quotation rules" > "$v3/JaldeNia_Quotes.cfg"
echo "sample replacements" > "$v3/JaldeNia_MultiReplace.cfg"
echo "sample correction list" > "$v3/Correction Lists/Sample.cfg"

touch "$plus_install/adxregistrator.exe" "$plus_install/adxloader.dll" "$plus_install/adxloader64.dll"
printf 'shortcut-focus-tool-panel=Ctrl+Shift+T\n' > "$appdata/JaldeNia+/configuration.txt"
echo "<profile name=\"sample\" />" > "$appdata/JaldeNia+/Symbolizer Profiles/Sample.xml"

csharp -e '
var user = Microsoft.Win32.Registry.CurrentUser;
using (var key = user.CreateSubKey(@"Software\JaldeNia+")) key.SetValue("Install Location", "'"$plus_install"'");
using (var key = user.CreateSubKey(@"Software\JaldeNia+\General")) { key.SetValue("ConfigDialogWidth", 800, Microsoft.Win32.RegistryValueKind.DWord); key.SetValue("ConfigDialogHeight", 600, Microsoft.Win32.RegistryValueKind.DWord); }
using (var key = user.CreateSubKey(@"Software\VB and VBA Program Settings\JaldeNia\Multiple Replace")) key.SetValue("HighlightColor", "yellow");
using (var key = user.CreateSubKey(@"Software\VB and VBA Program Settings\JaldeNia\Correctomatic")) key.SetValue("DefCategory", "sample");
'
echo "Sample installation laid out for $HOME"
