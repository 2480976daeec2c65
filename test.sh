#!/usr/bin/env bash
# Restores, builds and runs every test of the solution (see README.md).
set -euo pipefail
cd "$(dirname "$0")"

dotnet test ZalsaVel.sln
