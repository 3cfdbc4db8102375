#!/usr/bin/env bash
# Starts the ESQ server replacement (stubs/EsqServer) and the Word stand-in (stubs/WordHost) with the
# add-in, optionally opening a document: bash stubs/start.sh [document]
set -eu
[ -n "${DISPLAY:-}" ] || exec xvfb-run -a bash "$0" "$@"
root=$(cd "$(dirname "$0")/.." && pwd)
home="$HOME/.quatevo"
mkdir -p "$home/esq" "$home/profile/downloads" "$home/work"
doc=""
if [ $# -gt 0 ]; then doc=$(realpath "$1"); fi
dotnet build "$root/QuateVo.sln" -nologo -v q
mono "$root/stubs/EsqServer/bin/Debug/net48/EsqServer.exe" --port 8090 --data "$home/esq" --iris-password iris-pw &
server=$!
trap 'kill $server 2>/dev/null' EXIT
for i in $(seq 1 50); do
  (exec 3<>/dev/tcp/127.0.0.1/8090) 2>/dev/null && break
  sleep 0.2
done
cd "$home/work"
USERPROFILE="$home/profile" userprofile="$home/profile" MONO_IOMAP=all mono "$root/stubs/WordHost/bin/Debug/net48/WordHost.exe" ${doc:+"$doc"}
