#!/usr/bin/env bash
# Starts the stand-ins on this machine, unless they already answer: the center and billing
# stand-in (stubs/center.py, ports 8081 and 9093) and the S3 stand-in (moto_server, port 9000),
# then seeds S3 with the sample store's backups (stubs/seed_s3.py).
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
up() { curl -s -o /dev/null "$1"; }
if ! up http://localhost:8081/ip; then
    nohup python3 "$here/center.py" > /tmp/dmtool-center.log 2>&1 &
fi
if ! up http://localhost:9000/; then
    nohup moto_server -H 127.0.0.1 -p 9000 > /tmp/dmtool-moto.log 2>&1 &
fi
for _ in $(seq 120); do
    if up http://localhost:8081/ip && up http://localhost:9000/; then break; fi
    sleep 0.5
done
python3 "$here/seed_s3.py" http://localhost:9000
