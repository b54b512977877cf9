#!/usr/bin/env bash
# Builds, starts and stops the Funds Transfer Report site on 127.0.0.1:
# MariaDB (the project's own instance, in SQL Server's place), fastcgi-mono-server4 and nginx (in IIS's place).
#   bash run.sh build | start | stop | test
set -euo pipefail
ROOT=$(cd "$(dirname "$0")" && pwd)
RUN=$ROOT/.run
DB_PORT=3407      # also in src/web.config's connection string
FCGI_PORT=9077
WEB_PORT=8077
SITE=http://127.0.0.1:$WEB_PORT

build() {
    dotnet build "$ROOT/lib/FTWebControl.csproj" -nologo -v q
}

wait_for() {  # command...: tries it for a minute
    for i in $(seq 60); do "$@" >/dev/null 2>&1 && return 0; sleep 1; done
    echo "not ready: $*" >&2; return 1
}

start() {
    mkdir -p "$RUN"
    local blnNew=
    if [ ! -d "$RUN/db/mysql" ]; then
        mariadb-install-db --datadir="$RUN/db" --user=root --auth-root-authentication-method=normal >"$RUN/db-install.log"
        blnNew=1
    fi
    # NO_BACKSLASH_ESCAPES: strings are quoted as in T-SQL, by doubling the quote.
    mariadbd --datadir="$RUN/db" --user=root --port=$DB_PORT --bind-address=127.0.0.1 --skip-name-resolve \
        --socket="$RUN/db.sock" --pid-file="$RUN/db.pid" --log-error="$RUN/db.log" \
        --sql-mode=STRICT_TRANS_TABLES,NO_ENGINE_SUBSTITUTION,NO_BACKSLASH_ESCAPES &
    wait_for mariadb -S "$RUN/db.sock" -u root -e 'SELECT 1'
    if [ -n "$blnNew" ]; then
        mariadb -S "$RUN/db.sock" -u root -e "CREATE DATABASE ft; CREATE USER 'ft'@'127.0.0.1' IDENTIFIED BY 'ft'; GRANT ALL ON ft.* TO 'ft'@'127.0.0.1';"
        mariadb -S "$RUN/db.sock" -u root ft <"$ROOT/db/schema.sql"
    fi

    fastcgi-mono-server4 /applications=/:"$ROOT/src/" /socket=tcp:127.0.0.1:$FCGI_PORT >"$RUN/fastcgi.log" 2>&1 &
    echo $! >"$RUN/fastcgi.pid"
    sed -e "s#@ROOT@#$ROOT#g" -e "s#@RUN@#$RUN#g" -e "s#@WEB_PORT@#$WEB_PORT#g" -e "s#@FCGI_PORT@#$FCGI_PORT#g" \
        "$ROOT/nginx.conf" >"$RUN/nginx.conf"
    nginx -c "$RUN/nginx.conf" -p "$RUN" -e "$RUN/nginx-error.log"
    wait_for curl -sf "$SITE/js/FundsTransferReport.js"
    wait_for bash -c "echo >/dev/tcp/127.0.0.1/$FCGI_PORT"
}

stop() {
    [ -f "$RUN/nginx.pid" ] && nginx -c "$RUN/nginx.conf" -p "$RUN" -e "$RUN/nginx-error.log" -s stop || true
    for strPidFile in "$RUN/fastcgi.pid" "$RUN/db.pid"; do
        [ -f "$strPidFile" ] || continue
        local intPid; intPid=$(cat "$strPidFile")
        kill "$intPid" 2>/dev/null || true
        while kill -0 "$intPid" 2>/dev/null; do sleep 0.5; done
        rm -f "$strPidFile"
    done
}

case "${1:-}" in
    build) build ;;
    start)
        build
        start
        echo "Odin tablet report:      $SITE/OdinWebCommon/Tablet/FundsTransferReportTablet.aspx"
        echo "TabletVersions report:   $SITE/TabletVersions/FundsTransferReportTablet.aspx"
        echo "Sign-in stand-in:        $SITE/stubs/SignIn.aspx?UserID=U1&GroupId=G1&Product=NETNET&ManagerVersion=1&ReturnUrl=/TabletVersions/FundsTransferReportTablet.aspx"
        ;;
    stop) stop ;;
    test)
        build
        stop
        trap stop EXIT
        start
        FT_SITE_URL=$SITE FT_DB="Server=127.0.0.1;Port=$DB_PORT;Database=ft;User ID=ft;Password=ft" dotnet test "$ROOT/tests" -nologo
        ;;
    *) echo "usage: bash run.sh build|start|stop|test" >&2; exit 2 ;;
esac
