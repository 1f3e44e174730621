#!/usr/bin/env bash
# Builds everything and runs all tests (the README's test command). The service stub is started
# before the tests, on 127.0.0.1 and the port of STUB_PORT (5080 by default), and stopped after.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build EmailSignatures.slnx

port="${STUB_PORT:-5080}"
export STUB_URL="http://127.0.0.1:$port/"
dotnet run --no-build --project stubs/EmailSignaturesServiceStub -- --urls "$STUB_URL" > stub.log 2>&1 &
stub=$!
trap 'kill $stub 2>/dev/null || true' EXIT
for i in $(seq 1 60); do
    (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null && break
    sleep 0.5
done

dotnet test tests/EmailSignatures.Tests.csproj --no-build
