#!/usr/bin/env bash
# ./build.sh          build every part, the stand-ins under stubs/, the tests and the example host
# ./build.sh test     build, then run the tests under Mono inside xvfb-run
# ./build.sh start DBGateway|FileImporter   build, then start the component through the example host
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all

build() {
  for mk in stubs/*/Makefile; do [ -f "$mk" ] && make -s -C "$(dirname "$mk")"; done
  dotnet build RENSANEX.sln -c Release -nologo -v q
}

case "${1:-build}" in
  build) build ;;
  test)
    build
    runner=xunit.console.exe
    log=$(mktemp)
    set +e
    (cd tests/bin/Release/net48 && xvfb-run -a mono "$runner" RENSANEX.Tests.dll -noshadow -parallel none "${@:2}") 2>&1 | tee "$log"
    rc=${PIPESTATUS[0]}
    set -e
    line=$(grep -E "Total: [0-9]+" "$log" | tail -n 1)
    total=$(sed -E 's/.*Total: ([0-9]+).*/\1/' <<<"$line"); errors=$(sed -E 's/.*Errors: ([0-9]+).*/\1/' <<<"$line")
    failed=$(sed -E 's/.*Failed: ([0-9]+).*/\1/' <<<"$line"); skipped=$(sed -E 's/.*Skipped: ([0-9]+).*/\1/' <<<"$line")
    rm -f "$log"
    [ -n "$line" ] || { echo "0 passed, 1 failed"; exit 1; }
    echo "$((total - failed - errors - skipped)) passed, $((failed + errors)) failed, $skipped skipped"
    exit "$rc"
    ;;
  start)
    build
    exec mono examples/bin/Release/net48/RENSANEX.Example.exe "${@:2}"
    ;;
  *) echo "usage: $0 [build|test|start CLASS]"; exit 2 ;;
esac
