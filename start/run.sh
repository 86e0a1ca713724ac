#!/usr/bin/env bash
# Starts the game server stand-in on a loopback port, then the game against it (README, "Start").
# GAME_SERVER_PORT (default 8421), GAME_DATA_DIR (the save folder) and GAME_HOST_MAP may be set before.
set -euo pipefail
cd "$(dirname "$0")/.."
port=${GAME_SERVER_PORT:-8421}
dotnet build -nologo -v q start/Start.csproj >&2
dotnet build -nologo -v q stubs/GameServer/GameServer.csproj >&2
export GAME_DATA_DIR=${GAME_DATA_DIR:-$HOME/.local/share/sports-game}
mkdir -p "$GAME_DATA_DIR"
# The server's memory is kept in the save folder: one save, one server.
dotnet run --no-build --project stubs/GameServer -- "$port" stubs/GameServer/rewards.json "$GAME_DATA_DIR/server_store.json" >&2 &
server=$!
trap 'kill $server 2>/dev/null' EXIT
for i in $(seq 50); do (exec 3<>/dev/tcp/127.0.0.1/"$port") 2>/dev/null && break; sleep 0.2; done
export GAME_HOST_MAP="api.gameserver.example=127.0.0.1:$port${GAME_HOST_MAP:+,$GAME_HOST_MAP}"
dotnet run --no-build --project start -- "$@"
