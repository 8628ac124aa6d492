/* Stands in for the Windows Netapi32 join-information calls (NetGetJoinInformation, NetApiBufferFree)
   on a Linux host. A Linux machine is not joined to a Windows domain: it reports workgroup status with
   the host's domain name (getdomainname), or "WORKGROUP" when none is set. Strings are UTF-16 (LPWSTR).
   NetServerEnum (level 101) lists a workgroup's computers over NetBIOS (RFC 1002) on the IPv4 subnets of
   this host: a broadcast name query for the workgroup's group name <00> is answered by its members, and a
   node status query to each member gives its computer name (<00>) and services (<20> server, <1D> master
   browser, <1B> domain master). NetBIOS tells neither platform nor version: entries are PLATFORM_ID_NT with
   version 0.0 (unknown). One buffer holds the entries and their strings (NetApiBufferFree frees it). */
#define _GNU_SOURCE
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <unistd.h>
#include <ifaddrs.h>
#include <poll.h>
#include <arpa/inet.h>
#include <net/if.h>
#include <netinet/in.h>
#include <sys/socket.h>

enum { NetSetupUnknownStatus = 0, NetSetupUnjoined, NetSetupWorkgroupName, NetSetupDomainName };

int NetGetJoinInformation(const uint16_t *server, uint16_t **name, int *status)
{
    char domain[256] = "";
    if (getdomainname(domain, sizeof domain - 1) != 0 || domain[0] == 0 || strcmp(domain, "(none)") == 0)
        strcpy(domain, "WORKGROUP");
    size_t n = strlen(domain);
    uint16_t *buf = malloc((n + 1) * sizeof *buf);
    if (buf == NULL)
        return 8; /* ERROR_NOT_ENOUGH_MEMORY */
    for (size_t i = 0; i <= n; i++)
        buf[i] = (unsigned char)domain[i];
    *name = buf;
    *status = NetSetupWorkgroupName;
    return 0; /* NERR_Success */
}

int NetApiBufferFree(void *buffer)
{
    free(buffer);
    return 0;
}

typedef struct
{
    uint32_t platform_id;
    uint16_t *name;
    uint32_t version_major, version_minor, type;
    uint16_t *comment;
} SERVER_INFO_101;

enum { NERR_Success = 0, ERROR_INVALID_LEVEL = 124, ERROR_NOT_ENOUGH_MEMORY = 8, ERROR_NO_BROWSER_SERVERS_FOUND = 6118 };
enum { SV_TYPE_WORKSTATION = 0x1, SV_TYPE_SERVER = 0x2, SV_TYPE_MASTER_BROWSER = 0x40000, SV_TYPE_DOMAIN_MASTER = 0x80000 };
#define MAX_HOSTS 256

/* a name query (type 0x20 NB) or node status request (0x21 NBSTAT) for a first-level encoded NetBIOS name */
static int nb_request(uint8_t *p, uint16_t id, uint16_t flags, const char *name, uint8_t suffix, uint16_t type)
{
    char padded[16];
    memset(padded, name[0] == '*' ? 0 : ' ', 15);
    for (size_t i = 0; name[i] && i < 15; i++)
        padded[i] = name[i] >= 'a' && name[i] <= 'z' ? name[i] - 32 : name[i];
    padded[15] = suffix;
    uint8_t head[12] = { id >> 8, id & 0xff, flags >> 8, flags & 0xff, 0, 1, 0, 0, 0, 0, 0, 0 };
    memcpy(p, head, 12);
    p[12] = 32;
    for (int i = 0; i < 16; i++) {
        p[13 + 2 * i] = 'A' + ((uint8_t)padded[i] >> 4);
        p[14 + 2 * i] = 'A' + ((uint8_t)padded[i] & 0xf);
    }
    uint8_t tail[5] = { 0, 0, type, 0, 1 };
    memcpy(p + 45, tail, 5);
    return 50;
}

/* the resource data of the first answer of a positive response, its length in *len */
static const uint8_t *nb_answer(const uint8_t *p, ssize_t n, uint16_t id, int *len)
{
    if (n < 12 || (p[0] << 8 | p[1]) != id || !(p[2] & 0x80) || (p[3] & 0x0f) || !(p[6] << 8 | p[7]))
        return NULL;
    ssize_t i = 12;
    while (i < n && p[i] && (p[i] & 0xc0) != 0xc0) i += p[i] + 1;
    i += i < n && (p[i] & 0xc0) == 0xc0 ? 2 : 1;
    if (i + 10 > n) return NULL;
    *len = p[i + 8] << 8 | p[i + 9];
    return i + 10 + *len <= n ? p + i + 10 : NULL;
}

int NetServerEnum(const uint16_t *server, uint32_t level, uint8_t **bufptr, uint32_t prefmaxlen, uint32_t *entriesread,
                  uint32_t *totalentries, uint32_t servertype, const uint16_t *domain, uint32_t *resume)
{
    *bufptr = NULL;
    *entriesread = *totalentries = 0;
    if (level != 101)
        return ERROR_INVALID_LEVEL;
    char group[16] = "";
    for (int i = 0; domain && domain[i] && i < 15; i++)
        group[i] = (char)domain[i];
    if (!group[0] && (getdomainname(group, 15) != 0 || !group[0] || strcmp(group, "(none)") == 0))
        strcpy(group, "WORKGROUP");

    int fd = socket(AF_INET, SOCK_DGRAM, 0), on = 1;
    if (fd < 0)
        return ERROR_NO_BROWSER_SERVERS_FOUND;
    setsockopt(fd, SOL_SOCKET, SO_BROADCAST, &on, sizeof on);
    uint8_t pkt[576];
    uint16_t id = (uint16_t)(getpid() ^ time(NULL));
    int len = nb_request(pkt, id, 0x0110, group, 0x00, 0x20);
    struct ifaddrs *ifs, *ifa;
    if (getifaddrs(&ifs) == 0) {
        for (ifa = ifs; ifa; ifa = ifa->ifa_next)
            if (ifa->ifa_addr && ifa->ifa_netmask && ifa->ifa_addr->sa_family == AF_INET && (ifa->ifa_flags & IFF_BROADCAST)) {
                struct sockaddr_in to = { .sin_family = AF_INET, .sin_port = htons(137) };
                to.sin_addr.s_addr = ((struct sockaddr_in *)ifa->ifa_addr)->sin_addr.s_addr | ~((struct sockaddr_in *)ifa->ifa_netmask)->sin_addr.s_addr;
                sendto(fd, pkt, len, 0, (struct sockaddr *)&to, sizeof to);
            }
        freeifaddrs(ifs);
    }
    /* the members' addresses, from the answers that come within 1.5 s */
    uint32_t hosts[MAX_HOSTS];
    int nhosts = 0;
    struct pollfd pfd = { fd, POLLIN, 0 };
    uint8_t in[1500];
    while (poll(&pfd, 1, 1500) > 0) {
        int rdlen;
        const uint8_t *rd = nb_answer(in, recv(fd, in, sizeof in, 0), id, &rdlen);
        for (int i = 0; rd && i + 6 <= rdlen; i += 6) {
            uint32_t a;
            memcpy(&a, rd + i + 2, 4);
            int seen = 0;
            for (int h = 0; h < nhosts; h++) seen |= hosts[h] == a;
            if (!seen && nhosts < MAX_HOSTS) hosts[nhosts++] = a;
        }
    }
    if (nhosts == 0) {
        close(fd);
        return ERROR_NO_BROWSER_SERVERS_FOUND;
    }

    SERVER_INFO_101 *list = calloc(nhosts, sizeof *list + 16 * sizeof(uint16_t) + sizeof(uint16_t));
    if (list == NULL) {
        close(fd);
        return ERROR_NOT_ENOUGH_MEMORY;
    }
    uint16_t *strings = (uint16_t *)(list + nhosts);
    uint32_t n = 0;
    for (int h = 0; h < nhosts; h++) {
        struct sockaddr_in to = { .sin_family = AF_INET, .sin_port = htons(137), .sin_addr.s_addr = hosts[h] };
        len = nb_request(pkt, ++id, 0x0000, "*", 0x00, 0x21);
        sendto(fd, pkt, len, 0, (struct sockaddr *)&to, sizeof to);
        const uint8_t *rd = NULL;
        int rdlen = 0;
        while (rd == NULL && poll(&pfd, 1, 1000) > 0)
            rd = nb_answer(in, recv(fd, in, sizeof in, 0), id, &rdlen);
        if (rd == NULL || rdlen < 1)
            continue;
        char name[16] = "";
        uint32_t type = 0;
        for (int i = 0; i < rd[0] && 1 + 18 * (i + 1) <= rdlen; i++) {
            const uint8_t *e = rd + 1 + 18 * i;
            if (e[16] & 0x80)
                continue; /* a group name */
            if (e[15] == 0x00) {
                type |= SV_TYPE_WORKSTATION;
                memcpy(name, e, 15);
                for (int k = 14; k >= 0 && name[k] == ' '; k--) name[k] = 0;
            }
            type |= e[15] == 0x20 ? SV_TYPE_SERVER : e[15] == 0x1d ? SV_TYPE_MASTER_BROWSER : e[15] == 0x1b ? SV_TYPE_DOMAIN_MASTER : 0;
        }
        if (!name[0] || (servertype != 0xffffffff && !(type & servertype)))
            continue;
        SERVER_INFO_101 *info = &list[n];
        info->platform_id = 500; /* PLATFORM_ID_NT */
        info->type = type;
        info->name = strings + 17 * n;
        for (int k = 0; k < 16; k++) info->name[k] = (unsigned char)name[k];
        info->comment = info->name + 16; /* empty */
        n++;
    }
    close(fd);
    *bufptr = (uint8_t *)list;
    *entriesread = *totalentries = n;
    return NERR_Success;
}
