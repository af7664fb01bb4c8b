/* Stand-in for Kernel32.dll's Beep: no speaker here, it waits the beep's duration. */
#include <unistd.h>

void Beep(unsigned int frequency, unsigned int duration)
{
    (void)frequency;
    usleep(duration * 1000u);
}
