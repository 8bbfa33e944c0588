#!/usr/bin/env bash
# Builds, starts what the tests need (as ./start.sh does), loads db/schema.sql and tests/seed.sql into a
# fresh database, runs the tests and stops what it started. Exits non-zero when a test fails.
. "$(dirname "$0")/services.sh"
trap stop_services EXIT
build && start_services && load_database "$ROOT/tests/seed.sql" || exit 1
rm -rf "$RUN/temp/"* "$RUN/files/"* "$RUN/logs/tmservice.log"
dotnet test "$ROOT/tests/GARRETEC.API.Tests.csproj" -nologo | tee "$RUN/logs/test.log"
status=${PIPESTATUS[0]}
sed -n 's/.*Failed: *\([0-9]*\), Passed: *\([0-9]*\).*/\2 passed, \1 failed/p' "$RUN/logs/test.log"
exit $status
