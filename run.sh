#!/usr/bin/env bash
# Start script of the ALSAREL ERP site.
#   ./run.sh          build, start MariaDB (schema loaded from db/ when empty),
#                     fastcgi-mono-server4 and nginx; the site answers on http://127.0.0.1:$SITE_PORT/
#   ./run.sh test     build, start what is not running, run the tests
#   ./run.sh stop     stop the site (MariaDB keeps running)
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$(pwd)
eval "$(grep -E '^[A-Z_]+=' run.conf | sed -E 's/^([A-Z_]+)=(.*)$/: "${\1:=\2}";/')"
RUN="$ROOT/.run"
mkdir -p "$RUN"
export MONO_IOMAP=all
# Settings files are rewritten at run time (App_Code/Config.xml): no file watching, so no restart mid-request.
export MONO_MANAGED_WATCHER=disabled
# Mono's web.config cache of 100 paths crashes the server when it starts evicting.
export MONO_ASPNET_WEBCONFIG_CACHESIZE=100000

build() {
    dotnet build ALSAREL.slnx -nologo -v q -clp:ErrorsOnly
}

start_db() {
    if ! mysqladmin ping >/dev/null 2>&1; then
        service mariadb start >/dev/null || /etc/init.d/mariadb start >/dev/null
        for i in $(seq 30); do mysqladmin ping >/dev/null 2>&1 && break; sleep 1; done
    fi
    mariadb -e "CREATE DATABASE IF NOT EXISTS \`$DB_NAME\` CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;
        CREATE USER IF NOT EXISTS '$DB_USER'@'localhost' IDENTIFIED BY '$DB_PASSWORD';
        CREATE USER IF NOT EXISTS '$DB_USER'@'127.0.0.1' IDENTIFIED BY '$DB_PASSWORD';
        GRANT ALL ON \`$DB_NAME\`.* TO '$DB_USER'@'localhost';
        GRANT ALL ON \`$DB_NAME\`.* TO '$DB_USER'@'127.0.0.1';"
    if [ "$(mariadb -N -e "select count(*) from information_schema.tables where table_schema='$DB_NAME'")" = "0" ]; then
        for f in db/*.sql; do mariadb "$DB_NAME" < "$f"; done
    fi
}

up() {
    case "$(curl -s -o /dev/null -w '%{http_code}' "http://127.0.0.1:$SITE_PORT/Error.aspx")" in
        000|502|504) return 1 ;;
    esac
}

start_site() {
    [ -f src/App_Code/Config.xml ] || cp src/App_Code/Config.default.xml src/App_Code/Config.xml
    [ -f "$RUN/report-server.pid" ] || start_report_server
    [ -f "$RUN/wms-server.pid" ] || start_wms_server
    if up; then return; fi
    mkdir -p "$RUN/nginx"
    cat > "$RUN/nginx.conf" <<CONF
worker_processes 1;
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events {}
http {
    access_log off;
    client_max_body_size 100m;
    client_body_temp_path $RUN/nginx/body;
    fastcgi_temp_path $RUN/nginx/fastcgi;
    proxy_temp_path $RUN/nginx/proxy;
    uwsgi_temp_path $RUN/nginx/uwsgi;
    scgi_temp_path $RUN/nginx/scgi;
    server {
        listen 127.0.0.1:$SITE_PORT;
        root $ROOT/src;
        # the pad opens process documents under /DMSFileRoot/ (the DMSFileRoot folder)
        location /DMSFileRoot/ { alias $ROOT/src/Upload/; }
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:$FASTCGI_PORT;
        }
    }
}
CONF
    nohup fastcgi-mono-server4 /applications=/:"$ROOT/src" /socket=tcp:127.0.0.1:$FASTCGI_PORT \
        > "$RUN/fastcgi.log" 2>&1 &
    echo $! > "$RUN/fastcgi.pid"
    nginx -c "$RUN/nginx.conf"
    for i in $(seq 120); do
        up && break
        sleep 1
    done
    echo "ALSAREL site: http://127.0.0.1:$SITE_PORT/Frame/DefaultSwitch.aspx"
}

stop_site() {
    local pids=""
    [ -f "$RUN/nginx.pid" ] && pids="$(cat "$RUN/nginx.pid")" && nginx -c "$RUN/nginx.conf" -s stop 2>/dev/null || true
    [ -f "$RUN/fastcgi.pid" ] && pids="$pids $(cat "$RUN/fastcgi.pid")" && kill "$(cat "$RUN/fastcgi.pid")" 2>/dev/null || true
    rm -f "$RUN/fastcgi.pid"
    stop_report_server
    stop_wms_server
    for p in $pids; do
        for i in $(seq 50); do kill -0 "$p" 2>/dev/null || break; sleep 0.2; done
    done
}

# Stand-in report server (stubs/ReportServer) at the address the ReportServer setting names; it
# starts and stops with the site. Uploaded files live under src/Upload (VirtualDMSFileRoot, DMSFileRoot).
start_report_server() {
    mkdir -p src/Upload
    nohup mono stubs/ReportServer/bin/ReportServer.exe src/App_Code/Config.xml > "$RUN/report-server.log" 2>&1 &
    echo $! > "$RUN/report-server.pid"
}
stop_report_server() {
    [ -f "$RUN/report-server.pid" ] && kill "$(cat "$RUN/report-server.pid")" 2>/dev/null || true
    rm -f "$RUN/report-server.pid"
}

# Stand-in WMS web service (stubs/WmsServer) at the address the WebServiceUrlWms setting names; it
# starts and stops with the site and keeps the SKUs it is sent in .run/wms-sku.json.
start_wms_server() {
    nohup mono stubs/WmsServer/bin/WmsServer.exe src/App_Code/Config.xml "$RUN/wms-sku.json" > "$RUN/wms-server.log" 2>&1 &
    echo $! > "$RUN/wms-server.pid"
}
stop_wms_server() {
    local p=""
    [ -f "$RUN/wms-server.pid" ] && p="$(cat "$RUN/wms-server.pid")" && kill "$p" 2>/dev/null || true
    rm -f "$RUN/wms-server.pid"
    # wait until the port is free again for the next start
    for i in $(seq 50); do [ -n "$p" ] && kill -0 "$p" 2>/dev/null || break; sleep 0.2; done
}

case "${1:-start}" in
    start)
        build
        stop_site
        start_db
        start_site
        ;;
    test)
        build
        stop_site
        start_db
        start_site
        export ALSAREL_URL="http://127.0.0.1:$SITE_PORT/" ALSAREL_SITE="$ROOT/src"
        packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
        mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
            tests/bin/Debug/net48/ALSAREL.Tests.dll -parallel none -noshadow | tee "$RUN/test.log"
        ;;
    stop)
        stop_site
        ;;
esac
