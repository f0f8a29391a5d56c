#!/bin/bash
# Замена принтера: запускает cupsd, если он не запущен, и добавляет очереди cups-pdf Office и PDF (PDF пишутся в ~/PDF)
set -e
pgrep -x cupsd > /dev/null || cupsd
until lpstat -r | grep -q "is running"; do sleep 1; done
for name in Office PDF; do
	lpadmin -p $name -v cups-pdf:/ -E -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd
done
