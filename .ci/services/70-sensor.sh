#!/bin/bash
# Peers of the IT sensor's tests (src/Miletra.IT.Sensor.*): Debian's OpenSSH server on 127.0.0.1:22 with a local
# test user that logs in by password or by key; slapd on 127.0.0.1:389 with an AD-like directory behind a local
# Kerberos realm (krb5-kdc) for the AD scanner's Negotiate (SASL/GSSAPI) bind, and as the domain controller MILETRA (127.0.0.2)
# for the web console's Windows login (a simple bind as MILETRA\name). Idempotent; run as root.
#   user: sensortest / password sensortest; private key: /var/lib/miletra-sensor-test/id_rsa (PEM, no passphrase)
set -euo pipefail

KEYDIR=/var/lib/miletra-sensor-test
USER_NAME=sensortest
USER_PASS=sensortest

command -v sshd >/dev/null || { apt-get update -q; DEBIAN_FRONTEND=noninteractive apt-get install -y -q openssh-server openssh-client; }

id "$USER_NAME" >/dev/null 2>&1 || useradd -m -s /bin/bash "$USER_NAME"
echo "$USER_NAME:$USER_PASS" | chpasswd

mkdir -p "$KEYDIR"
[ -f "$KEYDIR/id_rsa" ] || ssh-keygen -q -t rsa -b 3072 -m PEM -N '' -C sensortest -f "$KEYDIR/id_rsa"
chmod 755 "$KEYDIR"; chmod 644 "$KEYDIR/id_rsa" "$KEYDIR/id_rsa.pub"
install -d -m 700 -o "$USER_NAME" -g "$USER_NAME" "/home/$USER_NAME/.ssh"
install -m 600 -o "$USER_NAME" -g "$USER_NAME" "$KEYDIR/id_rsa.pub" "/home/$USER_NAME/.ssh/authorized_keys"

ssh-keygen -A >/dev/null
mkdir -p /run/sshd
cat > /etc/ssh/sshd_config.d/70-sensor.conf <<CONF
ListenAddress 127.0.0.1
Port 22
PasswordAuthentication yes
KbdInteractiveAuthentication no
PubkeyAuthentication yes
PermitRootLogin no
CONF

if ! ss -ltn 'sport = :22' | grep -q 127.0.0.1:22; then
    /usr/sbin/sshd
fi
for _ in $(seq 1 50); do
    ss -ltn 'sport = :22' | grep -q 127.0.0.1:22 && break
    sleep 0.2
done
ss -ltn 'sport = :22' | grep -q 127.0.0.1:22 || { echo "sshd did not start" >&2; exit 1; }
echo "sshd ready on 127.0.0.1:22 (user $USER_NAME)"

# --- Active Directory stand-in peer: Debian slapd on 127.0.0.1:389 with an AD-like schema, reached by SASL/GSSAPI
#     (the code's AuthType.Negotiate on Linux) through a local Kerberos realm MILETRA.TEST from krb5-kdc.
#     Base dc=miletra,dc=test; Kerberos user aduser / adpass (LDAP entry cn=aduser); keytab for ldap/localhost.
REALM=MILETRA.TEST
LDAPDIR=$KEYDIR/slapd
for p in slapd ldap-utils krb5-kdc krb5-user libsasl2-modules-gssapi-mit; do
    dpkg -s "$p" >/dev/null 2>&1 || { apt-get update -q; DEBIAN_FRONTEND=noninteractive apt-get install -y -q --no-install-recommends slapd ldap-utils krb5-kdc krb5-user libsasl2-modules-gssapi-mit; break; }
done

cat > /etc/krb5.conf <<CONF
[libdefaults]
    default_realm = $REALM
    dns_lookup_kdc = false
    dns_lookup_realm = false
    rdns = false
    dns_canonicalize_hostname = false
    ignore_acceptor_hostname = true
[realms]
    $REALM = {
        kdc = 127.0.0.1:88
    }
[domain_realm]
    localhost = $REALM
CONF
mkdir -p /etc/krb5kdc /var/lib/krb5kdc
cat > /etc/krb5kdc/kdc.conf <<CONF
[kdcdefaults]
    kdc_listen = 127.0.0.1:88
    kdc_tcp_listen = 127.0.0.1:88
[realms]
    $REALM = {
        database_name = /var/lib/krb5kdc/principal
        key_stash_file = /etc/krb5kdc/stash
        supported_enctypes = aes256-cts-hmac-sha1-96:normal aes128-cts-hmac-sha1-96:normal
    }
CONF
[ -f /var/lib/krb5kdc/principal ] || kdb5_util create -s -r $REALM -P "$(head -c 24 /dev/urandom | base64)" >/dev/null
pgrep -x krb5kdc >/dev/null || krb5kdc
kadmin.local -q "getprinc aduser" 2>/dev/null | grep -q Principal || kadmin.local -q "addprinc -pw adpass aduser" >/dev/null
# The client names the service after the host name it resolves 127.0.0.1 to: localhost or this machine's name.
for host in localhost "$(hostname)"; do
    kadmin.local -q "getprinc ldap/$host" 2>/dev/null | grep -q Principal || kadmin.local -q "addprinc -randkey ldap/$host" >/dev/null
    klist -k $KEYDIR/ldap.keytab 2>/dev/null | grep -q "ldap/$host@" || kadmin.local -q "ktadd -k $KEYDIR/ldap.keytab ldap/$host" >/dev/null
done
chown openldap:openldap $KEYDIR/ldap.keytab; chmod 600 $KEYDIR/ldap.keytab

mkdir -p $LDAPDIR/db
cat > $LDAPDIR/ad.schema <<'SCHEMA'
# The Active Directory attributes and classes the scanner (216) reads, with their AD OIDs (MS-ADA/MS-ADSC).
# objectCategory holds the short category name (AD resolves "(objectCategory=person)" to the DN; slapd compares text).
attributetype ( 1.2.840.113556.1.4.221 NAME 'sAMAccountName' EQUALITY caseIgnoreMatch SUBSTR caseIgnoreSubstringsMatch SYNTAX 1.3.6.1.4.1.1466.115.121.1.15 SINGLE-VALUE )
attributetype ( 1.2.840.113556.1.4.146 NAME 'objectSid' EQUALITY octetStringMatch SYNTAX 1.3.6.1.4.1.1466.115.121.1.40 SINGLE-VALUE )
attributetype ( 1.2.840.113556.1.4.2 NAME 'objectGUID' EQUALITY octetStringMatch SYNTAX 1.3.6.1.4.1.1466.115.121.1.40 SINGLE-VALUE )
attributetype ( 1.2.840.113556.1.4.782 NAME 'objectCategory' EQUALITY caseIgnoreMatch SYNTAX 1.3.6.1.4.1.1466.115.121.1.15 SINGLE-VALUE )
attributetype ( 1.2.840.113556.1.4.8 NAME 'userAccountControl' EQUALITY integerMatch SYNTAX 1.3.6.1.4.1.1466.115.121.1.27 SINGLE-VALUE )
attributetype ( 1.2.840.113556.1.4.302 NAME 'sAMAccountType' EQUALITY integerMatch SYNTAX 1.3.6.1.4.1.1466.115.121.1.27 SINGLE-VALUE )
attributetype ( 1.2.840.113556.1.4.750 NAME 'groupType' EQUALITY integerMatch SYNTAX 1.3.6.1.4.1.1466.115.121.1.27 SINGLE-VALUE )
attributetype ( 1.2.840.113556.1.4.98 NAME 'primaryGroupID' EQUALITY integerMatch SYNTAX 1.3.6.1.4.1.1466.115.121.1.27 SINGLE-VALUE )
attributetype ( 1.2.840.113556.1.2.2 NAME 'whenCreated' EQUALITY generalizedTimeMatch ORDERING generalizedTimeOrderingMatch SYNTAX 1.3.6.1.4.1.1466.115.121.1.24 SINGLE-VALUE )
attributetype ( 1.2.840.113556.1.2.3 NAME 'whenChanged' EQUALITY generalizedTimeMatch ORDERING generalizedTimeOrderingMatch SYNTAX 1.3.6.1.4.1.1466.115.121.1.24 SINGLE-VALUE )
attributetype ( 1.2.840.113556.1.4.52 NAME 'lastLogon' EQUALITY integerMatch SYNTAX 1.3.6.1.4.1.1466.115.121.1.27 SINGLE-VALUE )
attributetype ( 1.2.840.113556.1.4.1696 NAME 'lastLogonTimestamp' EQUALITY integerMatch SYNTAX 1.3.6.1.4.1.1466.115.121.1.27 SINGLE-VALUE )
attributetype ( 1.2.840.113556.1.4.96 NAME 'pwdLastSet' EQUALITY integerMatch SYNTAX 1.3.6.1.4.1.1466.115.121.1.27 SINGLE-VALUE )
attributetype ( 1.2.840.113556.1.4.159 NAME 'accountExpires' EQUALITY integerMatch SYNTAX 1.3.6.1.4.1.1466.115.121.1.27 SINGLE-VALUE )
attributetype ( 1.2.840.113556.1.4.662 NAME 'lockoutTime' EQUALITY integerMatch SYNTAX 1.3.6.1.4.1.1466.115.121.1.27 SINGLE-VALUE )
attributetype ( 1.2.840.113556.1.4.656 NAME 'userPrincipalName' EQUALITY caseIgnoreMatch SYNTAX 1.3.6.1.4.1.1466.115.121.1.15 SINGLE-VALUE )
attributetype ( 1.2.840.113556.1.4.619 NAME 'dNSHostName' EQUALITY caseIgnoreMatch SYNTAX 1.3.6.1.4.1.1466.115.121.1.15 SINGLE-VALUE )
attributetype ( 1.2.840.113556.1.4.363 NAME 'operatingSystem' EQUALITY caseIgnoreMatch SYNTAX 1.3.6.1.4.1.1466.115.121.1.15 SINGLE-VALUE )
attributetype ( 1.2.840.113556.1.4.653 NAME 'managedBy' EQUALITY distinguishedNameMatch SYNTAX 1.3.6.1.4.1.1466.115.121.1.12 SINGLE-VALUE )
attributetype ( 1.2.840.113556.1.2.146 NAME 'company' EQUALITY caseIgnoreMatch SYNTAX 1.3.6.1.4.1.1466.115.121.1.15 SINGLE-VALUE )
attributetype ( 1.2.840.113556.1.2.141 NAME 'department' EQUALITY caseIgnoreMatch SYNTAX 1.3.6.1.4.1.1466.115.121.1.15 SINGLE-VALUE )
attributetype ( 1.2.840.113556.1.2.281 NAME 'nTSecurityDescriptor' EQUALITY octetStringMatch SYNTAX 1.3.6.1.4.1.1466.115.121.1.40 SINGLE-VALUE )
# The scanning service (128) reads the domain's NetBIOS name as AD serves it: configurationNamingContext in the root DSE
# (rootDSE file below; an OpenLDAP experimental OID, AD has none), then the crossRef under cn=Partitions with that dnsRoot.
attributetype ( 1.3.6.1.4.1.4203.666.11.1 NAME 'configurationNamingContext' EQUALITY distinguishedNameMatch SYNTAX 1.3.6.1.4.1.1466.115.121.1.12 SINGLE-VALUE )
attributetype ( 1.2.840.113556.1.4.28 NAME 'dnsRoot' EQUALITY caseIgnoreMatch SYNTAX 1.3.6.1.4.1.1466.115.121.1.15 )
attributetype ( 1.2.840.113556.1.4.87 NAME 'nETBIOSName' EQUALITY caseIgnoreMatch SYNTAX 1.3.6.1.4.1.1466.115.121.1.15 SINGLE-VALUE )
attributetype ( 1.2.840.113556.1.4.78 NAME 'minPwdAge' EQUALITY integerMatch SYNTAX 1.3.6.1.4.1.1466.115.121.1.27 SINGLE-VALUE )
attributetype ( 1.2.840.113556.1.4.74 NAME 'maxPwdAge' EQUALITY integerMatch SYNTAX 1.3.6.1.4.1.1466.115.121.1.27 SINGLE-VALUE )
objectclass ( 1.2.840.113556.1.5.67 NAME 'domainDNS' SUP top AUXILIARY MAY ( objectCategory $ minPwdAge $ maxPwdAge ) )
objectclass ( 1.2.840.113556.1.3.11 NAME 'crossRef' SUP top STRUCTURAL MUST cn MAY ( dnsRoot $ nETBIOSName ) )
objectclass ( 1.2.840.113556.1.5.9 NAME 'user' SUP inetOrgPerson STRUCTURAL
    MAY ( sAMAccountName $ objectSid $ objectGUID $ objectCategory $ userAccountControl $ sAMAccountType $ primaryGroupID $
          whenCreated $ whenChanged $ lastLogon $ lastLogonTimestamp $ pwdLastSet $ accountExpires $ lockoutTime $
          userPrincipalName $ managedBy $ company $ department $ nTSecurityDescriptor $ distinguishedName $ name ) )
objectclass ( 1.2.840.113556.1.3.30 NAME 'computer' SUP user STRUCTURAL MAY ( dNSHostName $ operatingSystem ) )
objectclass ( 1.2.840.113556.1.5.8 NAME 'group' SUP top STRUCTURAL MUST cn
    MAY ( member $ description $ sAMAccountName $ objectSid $ objectGUID $ objectCategory $ groupType $ sAMAccountType $
          whenCreated $ whenChanged $ managedBy $ nTSecurityDescriptor $ distinguishedName $ name ) )
SCHEMA

cat > $LDAPDIR/slapd.conf <<CONF
include /etc/ldap/schema/core.schema
include /etc/ldap/schema/cosine.schema
include /etc/ldap/schema/inetorgperson.schema
include $LDAPDIR/ad.schema
modulepath /usr/lib/ldap
moduleload back_mdb
moduleload memberof
pidfile $LDAPDIR/slapd.pid
rootDSE $LDAPDIR/rootdse.ldif
sasl-realm $REALM
sasl-host localhost
authz-regexp uid=([^,]+),cn=$REALM,cn=gssapi,cn=auth cn=\$1,cn=Users,dc=miletra,dc=test
authz-regexp uid=([^,]+),cn=gssapi,cn=auth cn=\$1,cn=Users,dc=miletra,dc=test
database mdb
suffix "dc=miletra,dc=test"
rootdn "cn=admin,dc=miletra,dc=test"
directory $LDAPDIR/db
overlay memberof
access to attrs=userPassword by anonymous auth by * none
access to * by users read by * none
CONF
printf 'dn:\nconfigurationNamingContext: cn=Configuration,dc=miletra,dc=test\n' > $LDAPDIR/rootdse.ldif
chown -R openldap:openldap $LDAPDIR

slapd_stop() { [ -f $LDAPDIR/slapd.pid ] && kill "$(cat $LDAPDIR/slapd.pid)" 2>/dev/null && sleep 1 || true; }

if [ ! -f $LDAPDIR/db/data.mdb ]; then
    sid() { python3 -c "import struct,base64,sys;r=int(sys.argv[1]);print(base64.b64encode(bytes([1,5,0,0,0,0,0,5])+struct.pack('<IIIII',21,1111,2222,3333,r)).decode())" "$1"; }
    guid() { python3 -c "import uuid,base64;print(base64.b64encode(uuid.uuid4().bytes_le).decode())"; }
    cat > $LDAPDIR/data.ldif <<LDIF
dn: dc=miletra,dc=test
objectClass: dcObject
objectClass: organization
dc: miletra
o: miletra.test

dn: cn=Users,dc=miletra,dc=test
objectClass: organizationalRole
cn: Users

dn: cn=Computers,dc=miletra,dc=test
objectClass: organizationalRole
cn: Computers

dn: cn=aduser,cn=Users,dc=miletra,dc=test
objectClass: user
cn: aduser
sn: User
givenName: Ada
displayName: Ada User
mail: aduser@miletra.test
sAMAccountName: aduser
userPrincipalName: aduser@miletra.test
objectCategory: Person
objectSid:: $(sid 1105)
objectGUID:: $(guid)
userAccountControl: 512
sAMAccountType: 805306368
primaryGroupID: 513
department: IT
whenCreated: 20260101120000.0Z
lastLogonTimestamp: 134100000000000000
memberOf: cn=Admins,cn=Users,dc=miletra,dc=test

dn: cn=bob,cn=Users,dc=miletra,dc=test
objectClass: user
cn: bob
sn: Builder
sAMAccountName: bob
userPrincipalName: bob@miletra.test
objectCategory: Person
objectSid:: $(sid 1106)
objectGUID:: $(guid)
userAccountControl: 514
sAMAccountType: 805306368
whenCreated: 20260102120000.0Z
memberOf: cn=Admins,cn=Users,dc=miletra,dc=test

dn: cn=Admins,cn=Users,dc=miletra,dc=test
objectClass: group
cn: Admins
sAMAccountName: Admins
objectCategory: Group
objectSid:: $(sid 1107)
objectGUID:: $(guid)
groupType: -2147483646
sAMAccountType: 268435456
member: cn=aduser,cn=Users,dc=miletra,dc=test
member: cn=bob,cn=Users,dc=miletra,dc=test

dn: cn=WS01,cn=Computers,dc=miletra,dc=test
objectClass: computer
cn: WS01
sn: WS01
sAMAccountName: WS01\$
objectCategory: Computer
objectSid:: $(sid 1108)
objectGUID:: $(guid)
userAccountControl: 4096
sAMAccountType: 805306369
dNSHostName: ws01.miletra.test
operatingSystem: Debian GNU/Linux 12
LDIF
    sudo -u openldap slapadd -q -f $LDAPDIR/slapd.conf -l $LDAPDIR/data.ldif
fi
# The domain's partitions (NetBIOS name MILETRA) and a Windows computer (the scanning service's ADSI schedule queues Windows
# computers), added to a directory made before they were in this script (-c: the entries it has are skipped): slapd restarts
# for the schema and root DSE above.
if ! sudo -u openldap slapcat -f $LDAPDIR/slapd.conf -a '(cn=WS02)' 2>/dev/null | grep -q '^dn:'; then
    slapd_stop
    sudo -u openldap slapadd -c -q -f $LDAPDIR/slapd.conf <<LDIF >/dev/null 2>&1 || true
dn: cn=Configuration,dc=miletra,dc=test
objectClass: organizationalRole
cn: Configuration

dn: cn=Partitions,cn=Configuration,dc=miletra,dc=test
objectClass: organizationalRole
cn: Partitions

dn: cn=MILETRA,cn=Partitions,cn=Configuration,dc=miletra,dc=test
objectClass: crossRef
cn: MILETRA
dnsRoot: miletra.test
nETBIOSName: MILETRA

dn: cn=WS02,cn=Computers,dc=miletra,dc=test
objectClass: computer
cn: WS02
sn: WS02
sAMAccountName: WS02\$
objectCategory: Computer
userAccountControl: 4096
sAMAccountType: 805306369
dNSHostName: ws02.miletra.test
operatingSystem: Windows 11 Pro
LDIF
fi

# What the scanning service's ADSI reads (DirectoryEntry, stubs/System.DirectoryServices) find on every AD object: its
# distinguishedName and name (AD stores both); the primary group Domain Users (RID 513, its members by primaryGroupID), carol
# (enabled, in Admins) and bob with their manager aduser, who also manages Admins, and a telephone number; Admins also lists a
# member no longer in the directory (ghost). Added to a directory made before they were here (slapadd/slapmodify -c: what it
# has already is skipped).
if ! sudo -u openldap slapcat -f $LDAPDIR/slapd.conf -a '(member=cn=ghost,cn=Users,dc=miletra,dc=test)' 2>/dev/null | grep -q '^dn:'; then
    slapd_stop
    sid() { python3 -c "import struct,base64,sys;r=int(sys.argv[1]);print(base64.b64encode(bytes([1,5,0,0,0,0,0,5])+struct.pack('<IIIII',21,1111,2222,3333,r)).decode())" "$1"; }
    guid() { python3 -c "import uuid,base64;print(base64.b64encode(uuid.uuid4().bytes_le).decode())"; }
    sudo -u openldap slapadd -c -q -f $LDAPDIR/slapd.conf <<LDIF >/dev/null 2>&1 || true
dn: cn=Domain Users,cn=Users,dc=miletra,dc=test
objectClass: group
cn: Domain Users
name: Domain Users
distinguishedName: cn=Domain Users,cn=Users,dc=miletra,dc=test
sAMAccountName: Domain Users
objectCategory: Group
objectSid:: $(sid 513)
objectGUID:: $(guid)
groupType: -2147483646
sAMAccountType: 268435456

dn: cn=carol,cn=Users,dc=miletra,dc=test
objectClass: user
cn: carol
name: carol
distinguishedName: cn=carol,cn=Users,dc=miletra,dc=test
sn: Carter
givenName: Carol
sAMAccountName: carol
userPrincipalName: carol@miletra.test
objectCategory: Person
objectSid:: $(sid 1109)
objectGUID:: $(guid)
userAccountControl: 512
sAMAccountType: 805306368
primaryGroupID: 513
manager: cn=aduser,cn=Users,dc=miletra,dc=test
memberOf: cn=Admins,cn=Users,dc=miletra,dc=test
LDIF
    mods=""
    for dn in cn=aduser,cn=Users cn=bob,cn=Users cn=Admins,cn=Users cn=WS01,cn=Computers cn=WS02,cn=Computers; do
        mods+="dn: $dn,dc=miletra,dc=test
changetype: modify
add: distinguishedName
distinguishedName: $dn,dc=miletra,dc=test
-
add: name
name: $(echo "$dn" | sed 's/^cn=\([^,]*\),.*/\1/')

"
    done
    mods+="dn: cn=aduser,cn=Users,dc=miletra,dc=test
changetype: modify
add: telephoneNumber
telephoneNumber: +31 20 555 0100

dn: cn=bob,cn=Users,dc=miletra,dc=test
changetype: modify
add: primaryGroupID
primaryGroupID: 513
-
add: manager
manager: cn=aduser,cn=Users,dc=miletra,dc=test

dn: cn=Admins,cn=Users,dc=miletra,dc=test
changetype: modify
add: managedBy
managedBy: cn=aduser,cn=Users,dc=miletra,dc=test

dn: cn=Admins,cn=Users,dc=miletra,dc=test
changetype: modify
add: member
member: cn=carol,cn=Users,dc=miletra,dc=test

dn: cn=Admins,cn=Users,dc=miletra,dc=test
changetype: modify
add: member
member: cn=ghost,cn=Users,dc=miletra,dc=test
"
    printf '%s' "$mods" | sudo -u openldap slapmodify -c -q -f $LDAPDIR/slapd.conf >/dev/null 2>&1 || true
fi

# The users' passwords for a simple bind (a domain controller takes the account's password on either bind): aduser the one of
# its Kerberos principal, carol her own (she has no principal); bob is disabled, so he has none.
if ! sudo -u openldap slapcat -f $LDAPDIR/slapd.conf -a '(&(cn=carol)(userPassword=*))' 2>/dev/null | grep -q '^dn:'; then
    slapd_stop
    printf 'dn: cn=%s,cn=Users,dc=miletra,dc=test\nchangetype: modify\nreplace: userPassword\nuserPassword: %s\n\n' \
        aduser "$(slappasswd -s adpass)" carol "$(slappasswd -s carolpass)" | sudo -u openldap slapmodify -q -f $LDAPDIR/slapd.conf >/dev/null
fi

# The domain's password policy (1 day before a password may change, 42 until it expires, as AD's negative 100 ns intervals) and
# when aduser's password was set (2026-01-01, a Windows file time).
if ! sudo -u openldap slapcat -f $LDAPDIR/slapd.conf -a '(maxPwdAge=*)' 2>/dev/null | grep -q '^dn:'; then
    slapd_stop
    printf '%s\n' 'dn: dc=miletra,dc=test' 'changetype: modify' 'add: objectClass' 'objectClass: domainDNS' '-' 'add: objectCategory' \
        'objectCategory: domain' '-' 'add: minPwdAge' 'minPwdAge: -864000000000' '-' 'add: maxPwdAge' 'maxPwdAge: -36288000000000' '' \
        'dn: cn=aduser,cn=Users,dc=miletra,dc=test' 'changetype: modify' 'add: pwdLastSet' 'pwdLastSet: 134116992000000000' '' \
        | sudo -u openldap slapmodify -c -q -f $LDAPDIR/slapd.conf >/dev/null 2>&1 || true
fi

if ! { [ -f $LDAPDIR/slapd.pid ] && kill -0 "$(cat $LDAPDIR/slapd.pid)" 2>/dev/null; }; then
    service slapd stop >/dev/null 2>&1 || true   # Debian's own instance, if its package started one
    KRB5_KTNAME=$KEYDIR/ldap.keytab slapd -h "ldap://127.0.0.1:389/" -f $LDAPDIR/slapd.conf -u openldap -g openldap
fi
for _ in $(seq 1 50); do
    ss -ltn 'sport = :389' | grep -q 127.0.0.1:389 && break
    sleep 0.2
done
ss -ltn 'sport = :389' | grep -q 127.0.0.1:389 || { echo "slapd did not start" >&2; exit 1; }
echo "slapd ready on 127.0.0.1:389 (dc=miletra,dc=test; Kerberos realm $REALM, user aduser)"

# --- The domain controller's address and bind names, for the web console's Windows login (LS.WS.Login.WindowsLogonValid: Mono's
#     LDAP client binds simply as DOMAIN\name to LDAP://DOMAIN). The NetBIOS name resolves to 127.0.0.2 (a line in /etc/hosts, as
#     the domain's DNS gives its controller). slapd takes only a DN as a bind name and refuses any other ("invalid DN") before an
#     overlay (rwm's bindDN rewrite included) sees it, so a relay there hands a simple bind as MILETRA\name or name@miletra.test
#     on to slapd as cn=name,cn=Users,dc=miletra,dc=test and passes everything else as it comes (a connection after a SASL bind or
#     StartTLS whole); slapd checks the password and answers.
RELAY_ADDR=127.0.0.2
grep -qE "^$RELAY_ADDR[[:space:]]+MILETRA([[:space:]]|$)" /etc/hosts || echo "$RELAY_ADDR MILETRA miletra.test" >> /etc/hosts
cat > $LDAPDIR/bindrelay.py <<'RELAY'
import asyncio, sys

LISTEN, SLAPD, NETBIOS, DNSDOMAIN, USERS = sys.argv[1], "127.0.0.1", "MILETRA", "miletra.test", "cn=Users,dc=miletra,dc=test"

def enc(tag, body):
    n = len(body)
    size = bytes([n]) if n < 0x80 else bytes([0x80 | ((n.bit_length() + 7) // 8)]) + n.to_bytes((n.bit_length() + 7) // 8, "big")
    return bytes([tag]) + size + body

def tlv(buf, i):
    tag, n, i = buf[i], buf[i + 1], i + 2
    if n & 0x80:
        k = n & 0x7F
        n, i = int.from_bytes(buf[i:i + k], "big"), i + k
    return tag, i, i + n

def user_dn(name):
    if "\\" in name:
        domain, user = name.split("\\", 1)
        ok = domain.upper() in (NETBIOS, DNSDOMAIN.upper())
    elif "@" in name:
        user, domain = name.rsplit("@", 1)
        ok = domain.lower() in (DNSDOMAIN, NETBIOS.lower())
    else:
        return None
    return "cn=%s,%s" % (user, USERS) if ok and user and not any(c in user for c in ',+"\\<>;=#') else None

def rewrite(msg):
    """The message to send on, and whether the rest of the connection passes as it comes."""
    _, s, e = tlv(msg, 0)
    _, _, op = tlv(msg, s)
    tag, os_, oe = tlv(msg, op)
    if tag == 0x77:  # extended request (StartTLS)
        return msg, True
    if tag != 0x60:
        return msg, False
    _, _, v = tlv(msg, os_)
    _, ns, ne = tlv(msg, v)
    if msg[ne] != 0x80:  # SASL
        return msg, True
    name = msg[ns:ne].decode("utf-8", "replace")
    dn = user_dn(name)
    if dn is None:
        return msg, False
    print("bind %s as %s" % (name, dn), flush=True)
    bind = enc(0x60, msg[os_:v] + enc(0x04, dn.encode()) + msg[ne:oe])
    return enc(0x30, msg[s:op] + bind + msg[oe:e]), False

async def read_msg(reader):
    head = await reader.readexactly(2)
    ext = await reader.readexactly(head[1] & 0x7F) if head[1] & 0x80 else b""
    return head + ext + await reader.readexactly(int.from_bytes(ext, "big") if ext else head[1])

async def pipe(reader, writer, messages):
    try:
        while messages:
            msg, raw = rewrite(await read_msg(reader))
            writer.write(msg)
            await writer.drain()
            messages = not raw
        while data := await reader.read(65536):
            writer.write(data)
            await writer.drain()
    except (asyncio.IncompleteReadError, ConnectionError, IndexError):
        pass
    finally:
        writer.close()

async def client(creader, cwriter):
    try:
        sreader, swriter = await asyncio.open_connection(SLAPD, 389)
    except OSError:
        cwriter.close()
        return
    await asyncio.gather(pipe(creader, swriter, True), pipe(sreader, cwriter, False))

async def main():
    async with await asyncio.start_server(client, LISTEN, 389) as server:
        await server.serve_forever()

asyncio.run(main())
RELAY
if ! ss -ltn 'sport = :389' | grep -q "$RELAY_ADDR:389"; then
    setsid python3 $LDAPDIR/bindrelay.py $RELAY_ADDR > $LDAPDIR/bindrelay.log 2>&1 < /dev/null &
fi
for _ in $(seq 1 50); do
    ss -ltn 'sport = :389' | grep -q "$RELAY_ADDR:389" && break
    sleep 0.2
done
ss -ltn 'sport = :389' | grep -q "$RELAY_ADDR:389" || { echo "the bind relay did not start" >&2; exit 1; }
echo "domain controller MILETRA on $RELAY_ADDR:389 (simple binds as MILETRA\\name or name@miletra.test: aduser / adpass, carol / carolpass)"
