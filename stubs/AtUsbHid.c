/*
 * Stand-in for AtUsbHid.dll, the USB HID link to the gas-pressure analyser.
 * No instrument is attached here: this keeps a plain model of one, so that
 * classBRADERIA can poll it and command it as it does the real one.
 *
 * Model: transducer counts = 200 + mbar (the shipped calibration reads mbar);
 * soda on (4) raises the pressure a few mbar each poll until soda off (6);
 * SET_PRESION (14) brings the transducer to its payload, in counts; 18, 22,
 * 23 and 24 vent it; temperatures, in ADC counts, move toward the setpoints
 * that 50, 60, 45, 20 and 21 send (SET_PERFIL, 155, only stores the
 * application's profile and moves neither); 34/35 piston down/up;
 * 40/41 crucible open/closed; 44/45 standby on/off. One step per poll (0).
 */
#include <pthread.h>
#include <string.h>

#define VENDOR 1003
#define PRODUCT 9218
#define ZERO_COUNTS 200     /* 0 mbar */
#define ROOM_CRISOL 297     /* 25 ºC on curve 0 */
#define ROOM_OVEN 589       /* 25 ºC on curve 1 */

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static int open_;
static int presion = ZERO_COUNTS, presion_sp = ZERO_COUNTS, sosa;
static int t_crisol = ROOM_CRISOL, sp_crisol = 1174;   /* stored profile: 70 ºC */
static int t_oven = ROOM_OVEN, sp_oven = 955;          /* stored profile: 40 ºC */
static int piston_dwn = 1, crisol_cerrado = 1, crisol_abierto, standby;

static int payload(const unsigned char *b, int lo) { return b[lo] | (b[lo + 1] << 8); }

static int toward(int v, int target, int step)
{
    if (v < target) return v + step < target ? v + step : target;
    if (v > target) return v - step > target ? v - step : target;
    return v;
}

static void step(void)
{
    if (sosa) presion_sp += 2;
    presion = toward(presion, presion_sp, 250);
    t_crisol = toward(t_crisol, sp_crisol, 5);
    t_oven = toward(t_oven, sp_oven, 5);
}

int findHidDevice(unsigned int vendor, unsigned int product)
{
    pthread_mutex_lock(&lock);
    open_ = vendor == VENDOR && product == PRODUCT;
    pthread_mutex_unlock(&lock);
    return open_;
}

void closeDevice(void)
{
    pthread_mutex_lock(&lock);
    open_ = 0;
    pthread_mutex_unlock(&lock);
}

int writeData(const unsigned char *b)
{
    pthread_mutex_lock(&lock);
    if (!open_) { pthread_mutex_unlock(&lock); return 0; }
    switch (b[1]) {
    case 0: step(); break;
    case 4: sosa = 1; break;
    case 6: sosa = 0; break;
    case 14: presion_sp = payload(b, 2); break;
    case 18: case 22: case 23: case 24: presion_sp = ZERO_COUNTS; sosa = 0; break;
    case 20: case 21: case 45: case 50: sp_crisol = payload(b, 2); break;
    case 60: sp_oven = payload(b, 2); break;
    case 34: piston_dwn = 1; break;
    case 35: piston_dwn = 0; break;
    case 40: crisol_abierto = 1; crisol_cerrado = 0; break;
    case 41: crisol_abierto = 0; crisol_cerrado = 1; break;
    case 44: standby = 1; break;
    }
    if (b[1] == 45) standby = 0;
    pthread_mutex_unlock(&lock);
    return 1;
}

int readData(unsigned char *b)
{
    pthread_mutex_lock(&lock);
    if (!open_) { pthread_mutex_unlock(&lock); return 0; }
    memset(b, 0, 64);
    b[2] = presion & 255;   b[3] = presion >> 8;
    b[4] = sp_crisol & 255; b[5] = sp_crisol >> 8;
    b[6] = t_crisol & 255;  b[7] = t_crisol >> 8;
    b[8] = sp_oven & 255;   b[9] = sp_oven >> 8;
    b[10] = t_oven & 255;   b[11] = t_oven >> 8;
    b[12] = piston_dwn;
    b[13] = crisol_cerrado;
    b[14] = crisol_abierto;
    b[15] = standby;
    pthread_mutex_unlock(&lock);
    return 1;
}
