#!/usr/bin/env bash
# Discovery peers in net-b (made by 60-netns.sh; IPv6 fd77::1/::2 and link-local addresses there serve NDP):
# avahi-daemon announcing a few DNS-SD services on veth-b (mDNS 224.0.0.251/ff02::fb:5353), and samba
# (smbd: SMB1/SMB2 on 139/445, nmbd: NetBIOS names on 137/udp, samba-dcerpcd: the RPC endpoint mapper on 135) as host
# PEERB in workgroup MILETRA. Idempotent.
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
ip netns list | grep -qw net-b || bash "$here/60-netns.sh"
run=/run/miletra-discovery
mkdir -p "$run"/samba/{lock,state,cache,private,ncalrpc,pid,log}

# --- avahi-daemon in net-b, no D-Bus, only on veth-b ---
cat > "$run/avahi-daemon.conf" <<'CONF'
[server]
host-name=miletra-peer
use-ipv4=yes
use-ipv6=yes
allow-interfaces=veth-b
enable-dbus=no
ratelimit-interval-usec=1000000
ratelimit-burst=1000
[publish]
publish-addresses=yes
publish-hinfo=yes
publish-workstation=no
[reflector]
[rlimits]
CONF
cat > /etc/avahi/services/miletra-http.service <<'CONF'
<?xml version="1.0" standalone='no'?>
<!DOCTYPE service-group SYSTEM "avahi-service.dtd">
<service-group>
  <name>Miletra Peer Web</name>
  <service><type>_http._tcp</type><port>80</port><txt-record>path=/</txt-record></service>
</service-group>
CONF
cat > /etc/avahi/services/miletra-ipp.service <<'CONF'
<?xml version="1.0" standalone='no'?>
<!DOCTYPE service-group SYSTEM "avahi-service.dtd">
<service-group>
  <name>Miletra Peer Printer</name>
  <service><type>_ipp._tcp</type><port>631</port><txt-record>ty=Miletra LaserJet 4000</txt-record><txt-record>product=(Miletra LaserJet 4000)</txt-record><txt-record>rp=printers/peer</txt-record></service>
</service-group>
CONF
cat > /etc/avahi/services/miletra-device-info.service <<'CONF'
<?xml version="1.0" standalone='no'?>
<!DOCTYPE service-group SYSTEM "avahi-service.dtd">
<service-group>
  <name>Miletra Peer Web</name>
  <service><type>_device-info._tcp</type><port>0</port><txt-record>model=MiletraBox1,2</txt-record></service>
</service-group>
CONF
if ! ip netns exec net-b avahi-daemon -c 2>/dev/null; then
  rm -f /run/avahi-daemon/pid
  ip netns exec net-b avahi-daemon -D --no-drop-root --no-chroot -f "$run/avahi-daemon.conf"
fi

# --- samba in net-b ---
cat > "$run/smb.conf" <<CONF
[global]
workgroup = MILETRA
netbios name = PEERB
server string = Miletra test peer
server role = standalone server
interfaces = veth-b
bind interfaces only = yes
smb ports = 445 139
server min protocol = NT1
map to guest = Bad User
load printers = no
disable spoolss = yes
rpc start on demand helpers = no
lock directory = $run/samba/lock
state directory = $run/samba/state
cache directory = $run/samba/cache
private dir = $run/samba/private
ncalrpc dir = $run/samba/ncalrpc
pid directory = $run/samba/pid
log file = $run/samba/log/%m.log
[public]
path = /tmp
guest ok = yes
read only = yes
CONF
if ! ip netns exec net-b ss -ltn | grep -q '10.77.0.2:445 '; then
  ip netns exec net-b smbd -D -s "$run/smb.conf"
fi
if ! ip netns exec net-b ss -lun | grep -q ':137 '; then
  ip netns exec net-b nmbd -D -s "$run/smb.conf"
fi
if ! ip netns exec net-b ss -ltn | grep -q '10.77.0.2:135 '; then
  ip netns exec net-b /usr/libexec/samba/samba-dcerpcd --libexec-rpcds -D -s "$run/smb.conf"
fi

for i in $(seq 40); do
  ip netns exec net-b ss -ltn | grep -q ':445 ' && ip netns exec net-b ss -lun | grep -q ':137 ' \
    && ip netns exec net-b ss -lun | grep -q ':5353 ' && ip netns exec net-b ss -ltn | grep -q ':135 ' && break
  sleep 0.25
done
ip netns exec net-b ss -ltn | grep -q ':445 '
ip netns exec net-b ss -lun | grep -q ':137 '
ip netns exec net-b ss -lun | grep -q ':5353 '
ip netns exec net-b ss -ltn | grep -q ':135 '
