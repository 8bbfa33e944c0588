#!/usr/bin/env bash
# Builds and starts the service on http://127.0.0.1:8080 (Service.asmx, InternalService.asmx); stops on Ctrl-C or TERM.
. "$(dirname "$0")/services.sh"
trap 'stop_services; exit 0' INT TERM
build && start_services || { stop_services; exit 1; }
echo "Service: http://127.0.0.1:$HTTP_PORT/Service.asmx and /InternalService.asmx (logs in $RUN/logs)"
wait
