/* Stand-in for the Bluetooth serial scale. It makes a pseudo-terminal, links it as com<N> in the
 * working folder (Mono opens the port name as a path) and writes, every <ms> milliseconds, a frame
 * in the format of the scale type for the given weight, until it is stopped.
 *   usage: scale <CWB22|MSD|SHYH|SHYHR|XCAR> <weight kg> [N, default 9] [ms, default 500] */
#define _XOPEN_SOURCE 600
#include <fcntl.h>
#include <math.h>
#include <signal.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <termios.h>
#include <unistd.h>

static char link_name[32];

static void stop(int sig) { (void)sig; unlink(link_name); _exit(0); }

static int frame(char *out, size_t size, const char *type, double weight)
{
    char sign = weight < 0 ? '-' : '+';
    double w = fabs(weight);
    char five[16];
    if (!strcmp(type, "SHYH"))          /* =+01.25 */
        return snprintf(out, size, "=%c%05.2f", sign, w);
    if (!strcmp(type, "SHYHR")) {       /* 1.250 reversed, then the sign: =052.1+ */
        snprintf(five, sizeof five, w < 10 ? "%.3f" : "%05.2f", w);
        size_t n = strlen(five);
        for (size_t i = 0; i < n / 2; i++) { char c = five[i]; five[i] = five[n - 1 - i]; five[n - 1 - i] = c; }
        return snprintf(out, size, "=%s%c", five, sign);
    }
    if (!strcmp(type, "CWB22"))         /* ST,GS,+  1.250kg */
        return snprintf(out, size, "ST,GS,%c%7.3fkg\r\n", sign, w);
    if (!strcmp(type, "MSD"))           /* ST,GS,+ 1.250 kg */
        return snprintf(out, size, "ST,GS,%c %.3f kg\r\n", sign, w);
    if (!strcmp(type, "XCAR"))          /* wn1.250kg */
        return snprintf(out, size, "wn%.3fkg", weight);
    return -1;
}

int main(int argc, char **argv)
{
    char text[64];
    if (argc < 3 || frame(text, sizeof text, argv[1], atof(argv[2])) < 0) {
        fprintf(stderr, "usage: scale <CWB22|MSD|SHYH|SHYHR|XCAR> <weight kg> [N] [ms]\n");
        return 2;
    }
    int port = argc > 3 ? atoi(argv[3]) : 9;
    int ms = argc > 4 ? atoi(argv[4]) : 500;

    int master = posix_openpt(O_RDWR | O_NOCTTY);
    if (master < 0 || grantpt(master) || unlockpt(master)) { perror("pty"); return 1; }
    struct termios raw;
    int slave = open(ptsname(master), O_RDWR | O_NOCTTY);   /* kept open so writes wait for a reader */
    tcgetattr(slave, &raw);
    cfmakeraw(&raw);
    tcsetattr(slave, TCSANOW, &raw);

    snprintf(link_name, sizeof link_name, "com%d", port);
    unlink(link_name);
    if (symlink(ptsname(master), link_name)) { perror(link_name); return 1; }
    signal(SIGTERM, stop);
    signal(SIGINT, stop);
    printf("%s: %s %s\n", link_name, argv[1], text);
    fflush(stdout);

    for (;;) {
        tcflush(slave, TCIFLUSH);   /* no reader: drop old frames rather than fill the buffer */
        if (write(master, text, strlen(text)) < 0) { perror("write"); return 1; }
        usleep(ms * 1000);
    }
}
