#!/bin/bash
set -e
cd "$(dirname "$0")"
dotnet build src
[ -f src/App_Data/MiniDic.db ] || sqlite3 src/App_Data/MiniDic.db < src/App_Data/MiniDic.sql
mkdir -p src/image src/audios run
trap 'kill $(jobs -p)' EXIT
LD_LIBRARY_PATH=$PWD/src/bin fastcgi-mono-server4 /applications=/:$PWD/src /socket=tcp:127.0.0.1:9000 &
cat > run/nginx.conf <<CONF
daemon off;
pid $PWD/run/nginx.pid;
error_log $PWD/run/error.log;
events {}
http {
    client_max_body_size 20m;
    server {
        listen 127.0.0.1:${PORT:-8080};
        root $PWD/src;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:9000;
        }
    }
}
CONF
nginx -c $PWD/run/nginx.conf
