#!/usr/bin/env bash
# Restores, builds and runs every test of the solution (see README.md).
set -euo pipefail
cd "$(dirname "$0")"

# The database tools' tests run against the SQL Server stand-in (stubs/).
source stubs/sqlserver-standin.sh
trap sqlserver_standin_stop EXIT

dotnet test ZalsaVel.sln

# EventScavenger (net48) runs under mono, its windows on a virtual X display, its data in the local
# PostgreSQL. A temporary HOME keeps the user's settings and saved views out of the tests.
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
HOME="$(mktemp -d)" xvfb-run -a mono "$runner" tests/EventScavenger.Tests/bin/Debug/net48/EventScavenger.Tests.dll -noshadow
