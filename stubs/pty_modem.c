/* Stand-in for the BPI unit, for tests and trials: an LD_PRELOAD library that lets Mono's
 * System.IO.Ports.SerialPort use a pseudo-terminal as a COM port.
 *
 * A pty has no modem lines, so TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC fail with ENOTTY and
 * SerialPort.Open throws "Inappropriate ioctl for device". Here those four requests, when the
 * real call on a terminal fails with ENOTTY, succeed: the set lines (DTR, RTS) are remembered
 * and DSR, CTS and CD always read as on. Speeds with no Bxxx constant (14400, 28800, 56000,
 * 128000, 256000) make Mono set a custom divisor through TIOCGSERIAL/TIOCSSERIAL, which a pty
 * refuses as well; those get a zeroed serial_struct and success. Every other call goes on to
 * the real ioctl untouched.
 *
 * Build: gcc -shared -fPIC -o pty_modem.so pty_modem.c -ldl
 * Use:   LD_PRELOAD=/path/pty_modem.so mono program.exe
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <stddef.h>
#include <string.h>
#include <sys/ioctl.h>
#include <unistd.h>
#include <linux/serial.h>

#define IN_LINES (TIOCM_DSR | TIOCM_CTS | TIOCM_CD)

static int set_lines = TIOCM_DTR | TIOCM_RTS;   /* what the program set */

int ioctl(int fd, unsigned long req, ...)
{
	static int (*real_ioctl)(int, unsigned long, ...);
	va_list ap;
	void *arg;
	int r, saved = errno;

	va_start(ap, req);
	arg = va_arg(ap, void *);
	va_end(ap);

	if (!real_ioctl)
		real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");

	r = real_ioctl(fd, req, arg);
	if (r != -1 || errno != ENOTTY || arg == NULL || !isatty(fd))
		return r;

	switch (req) {
	case TIOCMGET:
		*(int *)arg = set_lines | IN_LINES;
		break;
	case TIOCMSET:
		set_lines = *(int *)arg;
		break;
	case TIOCMBIS:
		set_lines |= *(int *)arg;
		break;
	case TIOCMBIC:
		set_lines &= ~*(int *)arg;
		break;
	case TIOCGSERIAL:
		memset(arg, 0, sizeof(struct serial_struct));
		((struct serial_struct *)arg)->baud_base = 115200;
		break;
	case TIOCSSERIAL:
		break;
	default:
		return r;
	}
	errno = saved;
	return 0;
}
