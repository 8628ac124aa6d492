#!/usr/bin/env bash
# SNMP agents for the scanning service's SNMP scans (Debian snmpd, v1/v2c community "public", read-only), one per loopback
# address on UDP 161 (the port the scans use): 127.0.0.31 answers as a network printer (HP sysObjectID, Printer MIB
# name/serial/status/page count/toner supplies), 127.0.0.32 as a UPS (UPS MIB of RFC 1628: identity and battery readings),
# 127.0.0.33 as a plain Linux host that also serves SNMPv3 (USM user "labv3", SHA authentication, AES-128 privacy), 127.0.0.34 as
# a Cisco wireless controller (Cisco sysObjectID; one access point of the LWAPP AP MIB, two wireless clients of the LWAPP
# client MIB: one with an IPv4, one with an IPv6 address; community "noap" sees it without the access point table).
# Values are this repository's own test values. Idempotent: a running agent is left as it is.
set -euo pipefail
run=/run/miletra-snmpd
mkdir -p "$run"

agent() { # name address sysObjectID sysDescr sysName, then "override" lines on stdin
  local name=$1 addr=$2
  { cat <<CONF
agentAddress udp:$addr:161
rocommunity public default
sysObjectID $3
sysDescr $4
sysName $5
sysContact lab@example.test
sysLocation Lab $name
CONF
    cat; } > "$run/$name.conf"
  if [ -f "$run/$name.pid" ] && kill -0 "$(cat "$run/$name.pid")" 2>/dev/null; then return; fi
  # -I -hr_device: the printer's hrDeviceDescr.1 comes from the override, not from this host's devices; each agent keeps its
  # persistent state (SNMPv3 engine ID and boots, users) in its own directory
  mkdir -p "$run/$name.d"
  SNMP_PERSISTENT_DIR="$run/$name.d" snmpd -C -c "$run/$name.conf" -p "$run/$name.pid" -Lf "$run/$name.log" -I -hr_device,hr_disk,hr_print
}

agent printer 127.0.0.31 .1.3.6.1.4.1.11.2.3.9.1 "HP ETHERNET MULTI-ENVIRONMENT" labprinter <<'CONF'
override .1.3.6.1.2.1.25.3.2.1.3.1 octet_str "HP LaserJet M404dn"
override .1.3.6.1.2.1.43.5.1.1.17.1 octet_str "PHBQB12345"
override .1.3.6.1.2.1.43.16.5.1.2.1.1 octet_str "Ready"
override .1.3.6.1.2.1.43.10.2.1.4.1.1 counter 12345
override .1.3.6.1.2.1.43.11.1.1.3.1.1 integer 1
override .1.3.6.1.2.1.43.11.1.1.6.1.1 octet_str "Black Cartridge HP 59A"
override .1.3.6.1.2.1.43.11.1.1.8.1.1 integer 3000
override .1.3.6.1.2.1.43.11.1.1.9.1.1 integer 1500
override .1.3.6.1.2.1.43.12.1.1.4.1.1 octet_str "black"
CONF

agent ups 127.0.0.32 .1.3.6.1.2.1.33 "Lab UPS network card" labups <<'CONF'
override .1.3.6.1.2.1.33.1.1.1.0 octet_str "Lab Power"
override .1.3.6.1.2.1.33.1.1.2.0 octet_str "LP-1500"
override .1.3.6.1.2.1.33.1.1.5.0 octet_str "rack-ups-1"
override .1.3.6.1.2.1.33.1.2.1.0 integer 2
override .1.3.6.1.2.1.33.1.2.2.0 integer 0
override .1.3.6.1.2.1.33.1.2.3.0 integer 42
override .1.3.6.1.2.1.33.1.2.4.0 integer 97
override .1.3.6.1.2.1.33.1.2.5.0 integer 276
override .1.3.6.1.2.1.33.1.2.6.0 integer 0
override .1.3.6.1.2.1.33.1.2.7.0 integer 28
CONF

agent v3host 127.0.0.33 .1.3.6.1.4.1.8072.3.2.10 "Linux labv3 6.1.0 x86_64" labv3 <<'CONF'
createUser labv3 SHA "lab-auth-pass" AES "lab-priv-pass"
rouser labv3 priv
CONF

agent wlc 127.0.0.34 .1.3.6.1.4.1.9.1.1069 "Cisco Controller" labwlc <<'CONF'
rocommunity noap default -V noap
view noap included .1
view noap excluded .1.3.6.1.4.1.9.9.513
override .1.3.6.1.4.1.9.9.513.1.1.1.1.5.0.26.43.60.77.80 octet_str "lab-ap-1"
override .1.3.6.1.4.1.9.9.513.1.1.1.1.32.0.26.43.60.77.80 octet_str "Lab floor 1"
override .1.3.6.1.4.1.9.9.513.1.1.1.1.2.0.26.43.60.77.80 octet_str 0x001A2B3C4D4F
override .1.3.6.1.4.1.9.9.513.1.1.1.1.54.0.26.43.60.77.80 unsigned 2
override .1.3.6.1.4.1.9.9.599.1.3.1.1.2.0.17.34.51.68.1 integer 3
override .1.3.6.1.4.1.9.9.599.1.3.1.1.2.0.17.34.51.68.2 integer 4
override .1.3.6.1.4.1.9.9.599.1.3.1.1.3.0.17.34.51.68.1 octet_str "LabCorp"
override .1.3.6.1.4.1.9.9.599.1.3.1.1.6.0.17.34.51.68.1 integer 7
override .1.3.6.1.4.1.9.9.599.1.3.1.1.6.0.17.34.51.68.2 integer 3
override .1.3.6.1.4.1.9.9.599.1.3.1.1.7.0.17.34.51.68.1 integer 4
override .1.3.6.1.4.1.9.9.599.1.3.1.1.7.0.17.34.51.68.2 integer 1
override .1.3.6.1.4.1.9.9.599.1.3.1.1.8.0.17.34.51.68.1 octet_str 0x001A2B3C4D50
override .1.3.6.1.4.1.9.9.599.1.3.1.1.8.0.17.34.51.68.2 octet_str 0x001A2B3C4D50
override .1.3.6.1.4.1.9.9.599.1.3.1.1.15.0.17.34.51.68.1 unsigned 93784
override .1.3.6.1.4.1.9.9.599.1.3.1.1.15.0.17.34.51.68.2 unsigned 125
override .1.3.6.1.4.1.9.9.599.1.3.1.1.27.0.17.34.51.68.1 octet_str "alice"
override .1.3.6.1.4.1.9.9.599.1.3.1.1.27.0.17.34.51.68.2 octet_str "bob"
override .1.3.6.1.4.1.9.9.599.1.3.1.1.28.0.17.34.51.68.2 octet_str "LabGuest"
override .1.3.6.1.4.1.9.9.599.1.3.1.1.52.0.17.34.51.68.1 unsigned 36
override .1.3.6.1.4.1.9.9.599.1.3.1.1.52.0.17.34.51.68.2 unsigned 6
override .1.3.6.1.4.1.9.9.599.1.3.2.1.4.0.17.34.51.68.1.1.4.10.0.0.21 integer 1
override .1.3.6.1.4.1.9.9.599.1.3.2.1.4.0.17.34.51.68.2.2.16.254.128.0.0.0.0.0.0.0.0.0.0.0.0.0.34 integer 1
CONF
