#!/usr/bin/env bash
# Builds the processor and runs it once in the folder run/, beside the stand-ins of stubs/ (the
# ERP's SQL Server with stubs/erp-sample.sql, and the web shop) and Debian's pyftpdlib as the
# shop's FTP server, all on 127.0.0.1 at the ports of src/App.config; stops them afterwards.
# Images to resize go into run/images/source; the shop's tables are kept in run/shop, and the
# FTP server's files in run/ftp.
set -eu
root=$(cd "$(dirname "$0")" && pwd)
dotnet build "$root/src" -nologo -v q
mkdir -p "$root/run/images/source" "$root/run/images/destination" "$root/run/shop" "$root/run/ftp/images"
cd "$root/run"
[ -f ftp/images/uploadedfiles.txt ] || : > ftp/images/uploadedfiles.txt
trap 'kill $(jobs -p) 2>/dev/null' EXIT
/usr/bin/python3 "$root/stubs/sqlserver.py" 14330 erp erp "$root/stubs/erp-sample.sql" &
/usr/bin/python3 "$root/stubs/shop.py" 8080 shop &
/usr/bin/python3 -m pyftpdlib -i 127.0.0.1 -p 2121 -w -d ftp -u erp -P erp 2>> ftp.log &
for port in 14330 8080 2121; do
    until (: < /dev/tcp/127.0.0.1/$port) 2>/dev/null; do sleep 0.2; done
done
mono "$root/src/bin/Debug/net48/CalveRix.Erp.Processor.exe"
