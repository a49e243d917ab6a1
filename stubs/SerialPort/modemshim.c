/*
 * Stand-in for the modem lines of a real serial port (RS-232 DTR, RTS, CTS, DSR, CD).
 * Mono's System.IO.Ports reads and sets them with ioctl TIOCMGET/TIOCMSET, which a pseudo
 * terminal refuses, so SerialPort.Open fails on the socat ptys that stand in for COMn.
 * Preloaded (LD_PRELOAD), this lets those ioctls succeed on any terminal whose own driver
 * refuses them, keeping the lines per file descriptor in memory. Other calls are passed on.
 * Build: gcc -shared -fPIC -o bin/libmodemshim.so stubs/SerialPort/modemshim.c -ldl
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <termios.h>
#include <unistd.h>

#define MAXFD 4096

static int lines[MAXFD];

int ioctl(int fd, unsigned long request, ...)
{
	static int (*real_ioctl)(int, unsigned long, ...);
	va_list ap;
	int *arg;
	int rc;

	va_start(ap, request);
	arg = va_arg(ap, int *);
	va_end(ap);
	if (!real_ioctl)
		real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");

	rc = real_ioctl(fd, request, arg);
	if (rc != -1 || (errno != ENOTTY && errno != EINVAL) || fd < 0 || fd >= MAXFD || !isatty(fd))
		return rc;

	switch (request) {
	case TIOCMGET:
		*arg = lines[fd];
		return 0;
	case TIOCMSET:
		lines[fd] = *arg;
		return 0;
	case TIOCMBIS:
		lines[fd] |= *arg;
		return 0;
	case TIOCMBIC:
		lines[fd] &= ~*arg;
		return 0;
	}
	errno = ENOTTY;
	return rc;
}
