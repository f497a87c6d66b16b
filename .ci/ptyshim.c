/* For the serial tests only (loaded with LD_PRELOAD by .ci/run): Mono's SerialPort sets the
 * DTR/RTS modem lines when it opens a port, and the pseudo-terminal pairs the tests use (socat)
 * have no modem lines, so that ioctl fails with ENOTTY and Open throws. Here those modem-line
 * ioctls succeed on such a device (reading no lines set); every other call is passed on. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real)(int, unsigned long, ...);
    va_list ap;
    va_start(ap, request);
    void *arg = va_arg(ap, void *);
    va_end(ap);
    if (!real) real = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    int r = real(fd, request, arg);
    if (r == -1 && errno == ENOTTY && (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC))
    {
        if (request == TIOCMGET) *(int *)arg = 0;
        return 0;
    }
    return r;
}
