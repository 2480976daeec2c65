#!/usr/bin/env bash
# Restores, builds and runs every test of the solution (see README.md).
set -euo pipefail
cd "$(dirname "$0")"

# The database tools' tests run against the SQL Server stand-in (stubs/).
source stubs/sqlserver-standin.sh
trap sqlserver_standin_stop EXIT

dotnet test ZalsaVel.sln
