/*
 * Stands in for the modem-control lines of a real serial port (RS-232 DTR/RTS/CTS/DSR/CD) when
 * the "serial port" is a pseudo-terminal made by socat for stubs/ControllerSimulator.
 *
 * Mono's System.IO.Ports.SerialPort (libMonoPosixHelper.so) sets DTR and RTS on Open with
 * TIOCMGET/TIOCMSET (TIOCMBIS/TIOCMBIC for single lines), and a pty answers those with ENOTTY,
 * so Open throws. Loaded with LD_PRELOAD, this ioctl() passes every request to the real one
 * and, only when a modem-control request fails on a terminal, answers it as a port whose
 * lines are all up.
 *
 * Build: gcc -shared -fPIC -O2 -o libptyioctl.so ptyioctl.c -ldl
 * Use:   LD_PRELOAD=<dir>/libptyioctl.so mono Program.exe
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <unistd.h>

int ioctl(int fd, unsigned long request, ...)
{
	static int (*real_ioctl)(int, unsigned long, ...);
	va_list ap;
	void *arg;
	int result, saved;

	va_start(ap, request);
	arg = va_arg(ap, void *);
	va_end(ap);
	if (!real_ioctl)
		real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
	result = real_ioctl(fd, request, arg);
	saved = errno;
	if (result == -1 && (saved == ENOTTY || saved == EINVAL) && isatty(fd)) {
		switch (request) {
		case TIOCMGET:
			*(int *)arg = TIOCM_DTR | TIOCM_RTS | TIOCM_CTS | TIOCM_DSR | TIOCM_CD;
			return 0;
		case TIOCMSET:
		case TIOCMBIS:
		case TIOCMBIC:
			return 0;
		}
	}
	errno = saved;
	return result;
}
