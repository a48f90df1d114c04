#!/usr/bin/env bash
# Starts the game: builds it, starts the game server stand-in (login server, gateway, web server on
# 127.0.0.1), then the player, which reads commands (dump, click, type, call, wait, quit) from standard input.
set -euo pipefail
cd "$(dirname "$0")"
export DOTNET_CLI_TELEMETRY_OPTOUT=1 DOTNET_NOLOGO=1
dotnet build stubs/Player/Player.csproj -v:q -nologo -clp:ErrorsOnly >&2
dotnet build stubs/GameServer/GameServer.csproj -v:q -nologo -clp:ErrorsOnly >&2
state="${GAME_HOME:-$HOME/.game-standin}"
mkdir -p "$state"
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll --data src/StreamingAssets \
  --http-root src/StreamingAssets/web --state "$state/server.json" ${GAME_CLOCK:+--clock "$GAME_CLOCK"} > "$state/server.log" 2>&1 &
server=$!
trap 'kill $server 2>/dev/null' EXIT
sleep 1
dotnet stubs/Player/bin/Debug/net10.0/Player.dll --persistent "$state/persistent" "$@"
