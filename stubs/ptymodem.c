/*
 * Stand-in for the modem lines of a serial port (LD_PRELOAD library).
 *
 * A pseudo-terminal (for example one end of a socat pty pair) has no modem lines, so the
 * ioctls TIOCMBIS, TIOCMBIC, TIOCMSET and TIOCMGET fail on it, and Mono's SerialPort.Open
 * throws "Inappropriate ioctl for device" when it sets DTR and RTS. This library passes every
 * ioctl on; when one of these four fails on a pty (/dev/pts/N) it answers with success instead
 * (TIOCMGET reports no line set).
 *
 * Build: gcc -shared -fPIC -o ptymodem.so ptymodem.c -ldl
 * Use:   LD_PRELOAD=/path/to/ptymodem.so mono program.exe
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <string.h>
#include <unistd.h>
#include <sys/ioctl.h>

typedef int (*ioctl_fn)(int, unsigned long, ...);

static int is_pty(int fd)
{
    char name[64];
    return ttyname_r(fd, name, sizeof name) == 0 && strncmp(name, "/dev/pts/", 9) == 0;
}

int ioctl(int fd, unsigned long request, ...)
{
    static ioctl_fn real_ioctl;
    va_list ap;
    void *arg;
    int result;
    int saved;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (real_ioctl == NULL)
        real_ioctl = (ioctl_fn)dlsym(RTLD_NEXT, "ioctl");
    result = real_ioctl(fd, request, arg);
    if (result == -1
        && (request == TIOCMBIS || request == TIOCMBIC || request == TIOCMSET || request == TIOCMGET)) {
        saved = errno;
        if (!is_pty(fd)) {
            errno = saved;
            return result;
        }
        if (request == TIOCMGET && arg != NULL)
            *(int *)arg = 0;
        errno = 0;
        return 0;
    }
    return result;
}
