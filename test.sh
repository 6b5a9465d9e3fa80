#!/usr/bin/env bash
# Builds everything (the solution, the native stand-ins) and runs every test under Mono, windows under Xvfb.
set -euo pipefail
cd "$(dirname "$0")"
filter=()
if [ "$(uname -m)" != x86_64 ]; then
  echo "SQLite.Interop.dll is served for linux-x64 only: leaving out the tests that need SQLite (Category=SQLite) on $(uname -m)."
  filter=(--filter "Category!=SQLite")
fi
dotnet build PePTerminal.sln
xvfb-run -a dotnet test PePTerminal.sln --no-build "${filter[@]}"
