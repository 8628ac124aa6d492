/* Stands in for the Windows Netapi32 join-information calls (NetGetJoinInformation, NetApiBufferFree)
   on a Linux host. A Linux machine is not joined to a Windows domain: it reports workgroup status with
   the host's domain name (getdomainname), or "WORKGROUP" when none is set. Strings are UTF-16 (LPWSTR). */
#define _GNU_SOURCE
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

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
