#!/usr/bin/env bash
# Test peers of the networking libraries: two network namespaces, net-a and net-b, joined by a veth pair
# (net-a: veth-a 02:00:00:77:00:01 10.77.0.1/24 fd77::1/64; net-b: veth-b 02:00:00:77:00:02 10.77.0.2/24 fd77::2/64).
# The addresses exist inside the namespaces only. busybox telnetd listens on 10.77.0.2:23 in net-b. Idempotent.
set -euo pipefail
for ns in net-a net-b; do
  ip netns list | grep -qw "$ns" || ip netns add "$ns"
  ip -n "$ns" link set lo up
done
if ! ip -n net-a link show veth-a >/dev/null 2>&1; then
  ip -n net-b link del veth-b 2>/dev/null || true
  ip link add veth-a netns net-a address 02:00:00:77:00:01 type veth peer name veth-b netns net-b address 02:00:00:77:00:02
fi
ip -n net-a addr replace 10.77.0.1/24 dev veth-a
ip -n net-b addr replace 10.77.0.2/24 dev veth-b
ip -n net-a addr replace fd77::1/64 dev veth-a nodad
ip -n net-b addr replace fd77::2/64 dev veth-b nodad
ip -n net-a link set veth-a up
ip -n net-b link set veth-b up
# no checksum offload: frames on the wire carry their real checksums (tests and tshark compare them)
ip netns exec net-a ethtool -K veth-a tx off >/dev/null
ip netns exec net-b ethtool -K veth-b tx off >/dev/null
# telnet peer (busybox-static has telnetd; Debian's busybox lacks it. telnetd daemonizes; its banner is /etc/issue.net, then the login prompt)
if ! ip netns exec net-b ss -ltn | grep -q ':23 '; then
  ip netns exec net-b busybox telnetd -p 23 -l /bin/login
fi
for i in $(seq 20); do ip netns exec net-b ss -ltn | grep -q ':23 ' && break; sleep 0.25; done
ip netns exec net-b ss -ltn | grep -q ':23 '
ip netns exec net-a busybox ping -c1 -W2 10.77.0.2 >/dev/null
