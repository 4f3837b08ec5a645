#!/usr/bin/env bash
# Starts the client as a user runs it: builds it if needed, starts the download stand-in on this
# machine, runs cliente_async.exe from its output folder and stops the stand-in when it exits.
set -e
root=$(cd "$(dirname "$0")/.." && pwd)
port=${NEWSCLIENT_PORT:-8765}
dotnet build -v q -nologo -clp:ErrorsOnly "$root/001_clienteasync/src/cliente_async/cliente_async.csproj"
python3 "$root/stubs/newsclient/server.py" "$port" &
server=$!
trap 'kill $server' EXIT
cd "$root/001_clienteasync/src/cliente_async/bin/Debug/net48"
http_proxy=http://127.0.0.1:$port MONO_IOMAP=all mono cliente_async.exe
