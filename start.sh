#!/usr/bin/env bash
# Starts the program with its stand-ins: the web API stand-in on a free port of 127.0.0.1, and the
# start with HTTP_PROXY and HTTPS_PROXY pointing at it and SSL_CERT_FILE at its certificate.
# Arguments: the game seconds to run (default 20), then button presses (see start/Program.cs). The
# stand-in keeps its players in webapi.json, the game its PlayerPrefs in playerprefs.json.
set -e
cd "$(dirname "$0")"
dotnet build Game.sln -v q -nologo
out=$(mktemp)
cert=$(mktemp)
dotnet stubs/WebApi/bin/Debug/net10.0/WebApi.dll 0 "${WEBAPI_DATA:-$PWD/webapi.json}" "$cert" >"$out" &
api=$!
trap 'kill $api' EXIT
until [ -s "$out" ]; do sleep 0.2; done
export HTTP_PROXY=$(head -1 "$out") NO_PROXY= SSL_CERT_FILE=$cert
export HTTPS_PROXY=$HTTP_PROXY
export PLAYERPREFS_FILE=${PLAYERPREFS_FILE:-$PWD/playerprefs.json}
dotnet start/bin/Debug/net10.0/Start.dll "$@"
