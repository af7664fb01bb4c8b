/*
 * Stand-in for the Kern balance on its serial line. No balance is attached here:
 * this makes a pseudo-terminal, links it under the port's name and writes the
 * balance's lines ("+     1.2345 g stable", each ended by CR) five times a second.
 *
 *   balanza PORT WEIGHT
 *
 * A new weight typed on standard input is put on the (untared) pan, and the first
 * five lines after it lack "stable" while the pan settles; Tare (ESC T) from
 * the program makes the balance weigh zero from then on.
 */
#define _XOPEN_SOURCE 600
#define _DEFAULT_SOURCE
#include <fcntl.h>
#include <poll.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <termios.h>
#include <unistd.h>

int main(int argc, char **argv)
{
    if (argc < 3) { fprintf(stderr, "usage: balanza PORT WEIGHT\n"); return 2; }
    double peso = atof(argv[2]), tara = 0;
    int in = 0, asentando = 0;
    int m = posix_openpt(O_RDWR | O_NOCTTY);
    if (m < 0 || grantpt(m) || unlockpt(m)) { perror("pty"); return 1; }
    int s = open(ptsname(m), O_RDWR | O_NOCTTY);   /* keeps the line up between users */
    struct termios t;
    tcgetattr(s, &t);
    cfmakeraw(&t);
    tcsetattr(s, TCSANOW, &t);
    unlink(argv[1]);
    if (symlink(ptsname(m), argv[1])) { perror(argv[1]); return 1; }
    setvbuf(stdout, NULL, _IONBF, 0);
    printf("%s -> %s\n", argv[1], ptsname(m));
    for (;;) {
        struct pollfd p[2] = { { m, POLLIN, 0 }, { in, POLLIN, 0 } };
        poll(p, 2, 200);
        char b[256];
        if (p[0].revents & POLLIN) {
            ssize_t n = read(m, b, sizeof b - 1);
            if (n > 0 && memchr(b, 0x1B, n) && memchr(b, 'T', n)) tara = peso;
        }
        if (p[1].revents & POLLIN) {
            if (!fgets(b, sizeof b, stdin)) in = -1;
            else { peso = atof(b); tara = 0; asentando = 5; }
        }
        int n = snprintf(b, sizeof b, "+ %10.4f g%s\r", peso - tara, asentando ? "" : " stable");
        if (asentando) asentando--;
        if (write(m, b, n) < 0) return 1;
    }
}
