#!/usr/bin/env bash
# Builds everything and runs all tests (the README's test command).
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build EmailSignatures.slnx
dotnet test tests/EmailSignatures.Tests.csproj --no-build
