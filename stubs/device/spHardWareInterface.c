/* Stand-in for the handheld's spHardWareInterface.dll: only the exports the program reaches, doing
 * plain work on this machine. Built as libspHardWareInterface.so beside the program.
 *   serial number  this machine's id (/etc/machine-id, else the host name)
 *   scanner        each scan reads the next line of the file named by SP_SCANNER_FILE; none left = no read
 *   GPRS / WiFi    dialing and loading succeed; the link state is kept here and reported back
 *   signal         SP_SIGNAL (0-31), 25 when unset
 *   battery        on battery at SP_BATTERY_MV millivolts when set, else on AC and full
 *   Bluetooth port SP_BTH_COM, -1 (com9) when unset
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

#define NET_GPRS 0x4
#define NET_WIFI 0x20

static int gprs_up, wifi_loaded;
static FILE *scanner;

static int env_int(const char *name, int fallback)
{
    const char *v = getenv(name);
    return v && *v ? atoi(v) : fallback;
}

int SpHardWareInit(void) { return 0; }
void SpHardWareDeInit(void) { if (scanner) { fclose(scanner); scanner = NULL; } }

int SpGetSerialNumber(unsigned char *sernum, int *len)
{
    char id[64] = "";
    FILE *f = fopen("/etc/machine-id", "r");
    if (!f || !fgets(id, sizeof id, f))
        gethostname(id, sizeof id);
    if (f) fclose(f);
    id[strcspn(id, "\r\n")] = 0;
    int n = (int)strlen(id);
    if (n >= *len) n = *len - 1;
    memset(sernum, 0, *len);
    memcpy(sernum, id, n);
    *len = n;
    return n > 0;
}

/* This stands for the vendor's PDA. */
int IsSolviraNK(void) { return 1; }

/* The clock of this machine is left as it is. */
int SpSetTime(void *systemtime) { (void)systemtime; return 1; }

int SpScanPwrOn(void) { return 0; }
int SpScanPwrOff(void) { return 0; }
void SpScanReminder(int mode) { (void)mode; }

int SpStartScan(unsigned char *barCode, unsigned int barLen)
{
    char line[4096];
    memset(barCode, 0, barLen);
    if (!scanner) {
        const char *file = getenv("SP_SCANNER_FILE");
        if (!file || !(scanner = fopen(file, "r")))
            return 0;
    }
    if (!fgets(line, sizeof line, scanner))
        return 0;
    line[strcspn(line, "\r\n")] = 0;
    size_t n = strlen(line);
    if (n >= barLen) n = barLen - 1;
    memcpy(barCode, line, n);
    return (int)n;
}

/* Returns the power status (0 battery, 1 AC) and the battery voltage in mV. */
int SpGetBatState(unsigned int *mV)
{
    int battery = env_int("SP_BATTERY_MV", 0);
    *mV = battery > 0 ? (unsigned int)battery : 4200;
    return battery > 0 ? 0 : 1;
}

int SpQueryConnections(void) { return wifi_loaded ? NET_WIFI : gprs_up ? NET_GPRS : 0; }
int SpReadSignal(void) { return env_int("SP_SIGNAL", 25); }

int SpGPRSConnect(int *pSignal)
{
    gprs_up = 1;
    *pSignal = SpReadSignal();
    return 1;
}

void SpGPRSDisConnect(void) { gprs_up = 0; }

int spIsWIFILoaded(void) { return wifi_loaded; }
int SpWifiAutoLoader(void) { wifi_loaded = !wifi_loaded; return wifi_loaded; }

int SpGetBthCom(void) { return env_int("SP_BTH_COM", -1); }

int SpAutoSleepEN(void) { return 0; }
int SpAutoSleepDI(void) { return 0; }
