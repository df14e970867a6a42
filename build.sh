#!/usr/bin/env bash
# Builds everything and runs the tests, on a fresh Debian machine as root: installs and registers the
# ODBC driver stand-in (stubs/odbc), then restores, builds and tests the solution.
set -euo pipefail
cd "$(dirname "$0")"
bash stubs/odbc/install.sh
dotnet test MileBex.sln
