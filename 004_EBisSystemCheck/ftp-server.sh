#!/usr/bin/env bash
# Local stand-in for the support FTP server that Form1's "Send" uploads to: Debian's pyftpdlib, listening on
# 127.0.0.1 at the port and with the user and password Form1 names, with Form1's host name pointed at 127.0.0.1
# in /etc/hosts. Uploads land in $EBIS_FTP_DIR (default /tmp/ebis-ftp). Starts it in the background once;
# needs root (apt-get, /etc/hosts). Stop it with: kill $(cat /tmp/ebis-ftp.pid)
set -euo pipefail
dir=${EBIS_FTP_DIR:-/tmp/ebis-ftp}
host=ftp.example port=2700 user=support_user pass='<FTP_PASSWORD>'

/usr/bin/python3 -c 'import pyftpdlib' 2>/dev/null || {
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq python3-pyftpdlib >/dev/null
}
grep -qE "^127\.0\.0\.1[[:space:]]+$host\$" /etc/hosts || echo "127.0.0.1 $host" >> /etc/hosts
mkdir -p "$dir"
if ! (exec 3<>/dev/tcp/127.0.0.1/$port) 2>/dev/null; then
  nohup /usr/bin/python3 -m pyftpdlib -i 127.0.0.1 -p $port -w -u $user -P "$pass" -d "$dir" >/tmp/ebis-ftp.log 2>&1 &
  echo $! > /tmp/ebis-ftp.pid
  for i in $(seq 50); do (exec 3<>/dev/tcp/127.0.0.1/$port) 2>/dev/null && break; sleep 0.1; done
fi
echo "FTP server for EBisSystemCheck: $host:$port, uploads in $dir"
