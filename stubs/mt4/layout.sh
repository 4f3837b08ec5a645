#!/usr/bin/env bash
# Lays out a stand-in MT4 terminal folder in each folder given: terminal.exe (built from
# terminal.c), experts/files, experts/libraries and experts/include.
#   bash stubs/mt4/layout.sh /tmp/terminals/a /tmp/terminals/b
set -e
here=$(cd "$(dirname "$0")" && pwd)
for dir in "$@"; do
    mkdir -p "$dir/experts/files" "$dir/experts/libraries" "$dir/experts/include"
    gcc -o "$dir/terminal.exe" "$here/terminal.c"
done
