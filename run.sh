#!/usr/bin/env bash
# 启动网站：bash run.sh        （装好缺的软件包，建库，编译，启动 MariaDB、fastcgi-mono-server4 和 nginx）
# 运行测试：bash run.sh test   （同上，但数据库重新装入，跑完 tests/ 后按进程号停掉本脚本启动的服务）
set -euo pipefail
cd "$(dirname "$0")"
root=$PWD
mode=${1:-start}
packages="mono-complete mono-fastcgi-server4 nginx mariadb-server"
[ "$mode" = test ] && packages="$packages python3-xlwt"
missing=$(for p in $packages; do dpkg -s "$p" >/dev/null 2>&1 || echo "$p"; done)
if [ -n "$missing" ]; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y $missing
fi
mkdir -p run src/up

# MariaDB（代替 SQL Server）
started_db=""
if ! mysqladmin ping >/dev/null 2>&1; then
  service mariadb start
  started_db=$(cat /run/mysqld/mysqld.pid)
fi
[ "$mode" = test ] && mysql -e "DROP DATABASE IF EXISTS yybb"
if ! mysql -e "USE yybb" 2>/dev/null; then
  mysql -e "CREATE DATABASE yybb CHARACTER SET utf8mb4;
    CREATE USER IF NOT EXISTS 'sa'@'localhost' IDENTIFIED BY 'YOUR_PASSWORD';
    GRANT ALL ON yybb.* TO 'sa'@'localhost';"
  mysql yybb < src/App_Data/yybb.sql
fi

dotnet build VELRETRO.csproj -o src/bin

# 网站：fastcgi-mono-server4 在 127.0.0.1:9000，nginx 在 127.0.0.1:8080
[ -f run/mono.pid ] && kill "$(cat run/mono.pid)" 2>/dev/null || true
[ -f run/nginx.pid ] && kill "$(cat run/nginx.pid)" 2>/dev/null || true
sleep 1
MONO_IOMAP=all nohup fastcgi-mono-server4 /applications=/:"$root/src" /socket=tcp:127.0.0.1:9000 > run/mono.log 2>&1 &
echo $! > run/mono.pid
cat > run/nginx.conf <<CONF
pid nginx.pid;
error_log error.log;
events {}
http {
    access_log access.log;
    client_max_body_size 20m;
    server {
        listen 127.0.0.1:8080;
        root $root/src;
        location = /stubs/owc.js { alias $root/stubs/owc.js; }
        location / {
            fastcgi_pass 127.0.0.1:9000;
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
        }
    }
}
CONF
nginx -p "$root/run" -c nginx.conf
for i in $(seq 60); do
  curl -sf -o /dev/null "http://127.0.0.1:8080/Login.aspx?username=10" && break
  sleep 2
done
echo "网站：http://127.0.0.1:8080/Login.aspx"
[ "$mode" = test ] || exit 0

# 测试：造测试数据，跑 tests/，再停掉本脚本启动的服务
status=0
/usr/bin/python3 tests/make_data.py tests/data
dotnet test tests || status=$?
kill "$(cat run/nginx.pid)" "$(cat run/mono.pid)" 2>/dev/null || true
[ -n "$started_db" ] && kill "$started_db"
exit $status
