# Builds the service and starts what it needs on this machine: MariaDB (its own data folder), the SQL
# Server stand-in, the Mono FastCGI host (applications / = src/ and /TMService = stubs/TMService/) and nginx
# on 127.0.0.1:8080. Run-time data and logs go under /tmp/garretec-api. Sourced by start.sh and test.sh.
ROOT=$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)
RUN=/tmp/garretec-api
MARIADB_PORT=13306
SQL_PORT=11433
FASTCGI_PORT=9000
HTTP_PORT=8080
PIDS=()

build() {
    dotnet build "$ROOT/src/GARRETEC.API.csproj" -nologo -v q &&
    dotnet build "$ROOT/stubs/SqlServer/SqlServer.csproj" -nologo -v q -o "$RUN/sqlserver"
}

mariadb_client() {
    mariadb --socket="$RUN/mariadb.sock" -u root "$@"
}

# Drops the database and loads db/schema.sql, then the given SQL files.
load_database() {
    mariadb_client -e "DROP DATABASE IF EXISTS bms; CREATE DATABASE bms CHARACTER SET utf8mb4;" &&
    for file in "$ROOT/db/schema.sql" "$@"; do mariadb_client bms < "$file" || return 1; done
}

wait_for() {
    for _ in $(seq 1 120); do "$@" >/dev/null 2>&1 && return 0; sleep 1; done
    echo "timed out waiting for: $*" >&2
    return 1
}

start_services() {
    mkdir -p "$RUN/logs" "$RUN/temp" "$RUN/files" "$RUN/nginx"
    local fresh=
    if [ ! -d "$RUN/mariadb" ]; then
        mariadb-install-db --user=root --datadir="$RUN/mariadb" > "$RUN/logs/mariadb-install.log" 2>&1 || return 1
        fresh=1
    fi
    mariadbd --user=root --datadir="$RUN/mariadb" --socket="$RUN/mariadb.sock" --port=$MARIADB_PORT \
        --bind-address=127.0.0.1 --skip-name-resolve > "$RUN/logs/mariadb.log" 2>&1 &
    PIDS+=($!)
    wait_for mariadb-admin --socket="$RUN/mariadb.sock" -u root ping || return 1
    if [ -n "$fresh" ]; then
        mariadb_client -e "CREATE USER 'bms'@'127.0.0.1' IDENTIFIED BY 'bms'; GRANT ALL ON bms.* TO 'bms'@'127.0.0.1';" &&
        load_database || return 1
    fi

    dotnet "$RUN/sqlserver/SqlServer.dll" $SQL_PORT "Server=127.0.0.1;Port=$MARIADB_PORT;Database=bms;User ID=bms;Password=bms" \
        > "$RUN/logs/sqlserver.log" 2>&1 &
    PIDS+=($!)

    MONO_IOMAP=all fastcgi-mono-server4 "/applications=/:$ROOT/src/,/TMService:$ROOT/stubs/TMService/" \
        /socket=tcp:127.0.0.1:$FASTCGI_PORT > "$RUN/logs/fastcgi.log" 2>&1 &
    PIDS+=($!)

    cat > "$RUN/nginx.conf" <<CONF
daemon off;
worker_processes 1;
pid $RUN/nginx.pid;
error_log $RUN/logs/nginx-error.log;
events {}
http {
    access_log $RUN/logs/nginx-access.log;
    client_body_temp_path $RUN/nginx;
    fastcgi_temp_path $RUN/nginx;
    client_max_body_size 100m;
    server {
        listen 127.0.0.1:$HTTP_PORT;
        root $ROOT/src;
        location /TMService/ {
            root $ROOT/stubs;
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:$FASTCGI_PORT;
        }
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:$FASTCGI_PORT;
        }
    }
}
CONF
    nginx -c "$RUN/nginx.conf" -p "$RUN/nginx" > "$RUN/logs/nginx.log" 2>&1 &
    PIDS+=($!)
    wait_for curl -sf "http://127.0.0.1:$HTTP_PORT/Service.asmx?wsdl"
}

stop_services() {
    [ ${#PIDS[@]} -gt 0 ] && kill "${PIDS[@]}" 2>/dev/null
    wait 2>/dev/null
    PIDS=()
}
