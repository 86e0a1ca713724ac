#!/usr/bin/env bash
# Writes the text tables of the languages other than English as copies of the English ones
# (<cat>/<cat>_<l>.txt, the files Util_Language loads; the first line names the language).
# Re-run after changing an English table: bash src/Resources/tools/copy_languages.sh
set -euo pipefail
cd "$(dirname "$0")/.."
declare -A name=([kor]=Korean [chn]=Chinese [jap]=Japanese [fre]=French [rus]=Russian [spa]=Spanish [ger]=German)
for cat in menu mission trophy item popup etc tip; do
	for l in "${!name[@]}"; do
		sed "1s/English/${name[$l]} (the English text)/" "$cat/${cat}_eng.txt" > "$cat/${cat}_$l.txt"
	done
done
