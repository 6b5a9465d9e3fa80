#!/usr/bin/env bash
# Builds everything (the solution, the native stand-ins) and runs every test under Mono.
set -euo pipefail
cd "$(dirname "$0")"
dotnet test PePTerminal.sln
