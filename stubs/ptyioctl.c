/*
 * Stand-in for a real serial port's modem-control lines, loaded with LD_PRELOAD.
 * Mono's SerialPort.Open sets RTS with TIOCMGET/TIOCMBIS/TIOCMBIC/TIOCMSET, which a
 * pseudo-terminal refuses with ENOTTY. Only those four requests, and only when the real
 * call fails that way, are answered as success (TIOCMGET reports no lines set); every
 * other call is passed on unchanged.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, void *);
    va_list ap;
    void *arg;
    int rc;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");

    rc = real_ioctl(fd, request, arg);
    if (rc < 0 && errno == ENOTTY &&
        (request == TIOCMGET || request == TIOCMBIS || request == TIOCMBIC || request == TIOCMSET))
    {
        if (request == TIOCMGET)
            *(int *)arg = 0;
        return 0;
    }
    return rc;
}
