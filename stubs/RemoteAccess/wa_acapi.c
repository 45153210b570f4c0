/* Stands for wa_acapi, the remote-access client library (an outside SDK, not in the commit) that the
 * Access business component (part 001, Module1) imports with DllImport("wa_acapi"). It keeps the
 * access point, proxy and listeners it is given, but there is no remote-access service behind it:
 * no connection is ever made, no listener is ever called, and every tunnel request is refused.
 * Build: gcc -shared -fPIC -o libwa_acapi.so wa_acapi.c (Mono), cl /LD wa_acapi.c (Windows). */
#include <stddef.h>
#include <string.h>

#ifdef _WIN32
#define WA_API __declspec(dllexport)
#else
#define WA_API
#endif

static int initialized;
static char accessPoint[256];
static unsigned short accessPointPort;
static char proxy[256];
static unsigned short proxyPort;
static void *authListener, *clientCertListener, *alertListener, *connectListener;

static void copyHost(char *target, const char *host)
{
    target[0] = '\0';
    if (host != NULL)
    {
        strncat(target, host, 255);
    }
}

/* Returns 0 once the library is ready. */
WA_API int wa_acapi_init(void)
{
    initialized = 1;
    return 0;
}

WA_API void wa_acapi_uninit(void)
{
    initialized = 0;
    accessPoint[0] = proxy[0] = '\0';
    accessPointPort = proxyPort = 0;
    authListener = clientCertListener = alertListener = connectListener = NULL;
}

WA_API void wa_acapi_setAccessPoint(const char *host, unsigned short port)
{
    copyHost(accessPoint, host);
    accessPointPort = port;
}

WA_API void wa_acapi_setProxy(const char *host, unsigned short port)
{
    copyHost(proxy, host);
    proxyPort = port;
}

WA_API void wa_acapi_setAuthListener(void *listener) { authListener = listener; }
WA_API void wa_acapi_setClientCertListener(void *listener) { clientCertListener = listener; }
WA_API void wa_acapi_setAlertListener(void *listener) { alertListener = listener; }
WA_API void wa_acapi_setConnectListener(void *listener) { connectListener = listener; }

/* A tunnel needs a signed-in connection to the remote-access service, which this stand-in never
 * has: the request is refused with NULL. */
WA_API void *wa_acapi_createStaticTunnel(int resourceId, const char *localIp, unsigned short localPort,
                                         const char *resourceIp, unsigned short resourcePort)
{
    return NULL;
}
