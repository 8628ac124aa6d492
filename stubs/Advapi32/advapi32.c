/* Stands in for the two Windows advapi32 calls of the scanning service's impersonation (PrineMex.BaseClasses.Token) on a Linux
   host. Linux has no Windows logon sessions: RevertToSelf has no impersonation to drop and succeeds (the thread already runs as
   the service's own account); LogonUser cannot make a Windows token for any account and fails with ERROR_LOGON_FAILURE (1326),
   leaving the token handle zero. */
#include <stdint.h>

static __thread uint32_t last_error;

int RevertToSelf(void) { return 1; }

int LogonUser(const void *user, const void *domain, const void *password, int logon_type, int logon_provider, intptr_t *token)
{
    (void)user; (void)domain; (void)password; (void)logon_type; (void)logon_provider;
    if (token) *token = 0;
    last_error = 1326;
    return 0;
}
