/* Stand-in for the Winsock (Ws2_32.dll) and kernel32 calls of 001_System, on Linux system calls. TerminateThread refuses (returns 0) for a running thread: a native thread that runs managed code can't be ended safely. */
#define _GNU_SOURCE
#include <errno.h>
#include <fcntl.h>
#include <poll.h>
#include <pthread.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <sys/eventfd.h>
#include <sys/ioctl.h>
#include <sys/syscall.h>
#include <sys/time.h>
#include <time.h>
#include <unistd.h>

/* The socket calls below are exported under libc's names, so they reach the kernel through syscall(). */
#define EXPORT __attribute__((visibility("default")))
enum { LSOL = 1, LSO_ERROR = 4, LSO_LINGER = 13, LSO_SNDTIMEO = 21, LSO_RCVTIMEO = 20, LSO_SNDBUF = 7,
       LSO_RCVBUF = 8, LSO_ACCEPTCONN = 30, LMSG_NOSIGNAL = 0x4000, LSOCK_NONBLOCK = 04000, LSOCK_CLOEXEC = 02000000 };
enum { FD_READ = 1, FD_ACCEPT = 8, FD_CLOSE = 32, FD_CLOSE_BIT = 5, WSAEINVAL = 10022, WSAENOPROTOOPT = 10042,
       INVALID_HANDLE = 6, STILL_ACTIVE = 259, WAIT_TIMEOUT = 258, HBASE = 0x100000 };

static __thread int lasterr;
static const int emap[][2] = {
    {EINTR, 10004}, {EACCES, 10013}, {EFAULT, 10014}, {EINVAL, 10022}, {EMFILE, 10024}, {EAGAIN, 10035},
    {EINPROGRESS, 10036}, {EALREADY, 10037}, {ENOTSOCK, 10038}, {EBADF, 10038}, {EDESTADDRREQ, 10039},
    {EMSGSIZE, 10040}, {EPROTOTYPE, 10041}, {ENOPROTOOPT, 10042}, {EPROTONOSUPPORT, 10043},
    {ESOCKTNOSUPPORT, 10044}, {EOPNOTSUPP, 10045}, {EPFNOSUPPORT, 10046}, {EAFNOSUPPORT, 10047},
    {EADDRINUSE, 10048}, {EADDRNOTAVAIL, 10049}, {ENETDOWN, 10050}, {ENETUNREACH, 10051}, {ENETRESET, 10052},
    {ECONNABORTED, 10053}, {ECONNRESET, 10054}, {EPIPE, 10054}, {ENOBUFS, 10055}, {EISCONN, 10056},
    {ENOTCONN, 10057}, {ESHUTDOWN, 10058}, {ETIMEDOUT, 10060}, {ECONNREFUSED, 10061}, {EHOSTDOWN, 10064},
    {EHOSTUNREACH, 10065}};
/* Winsock SOL_SOCKET option names and their Linux numbers. */
static const int omap[][2] = {
    {0x0001, 1}, {0x0002, LSO_ACCEPTCONN}, {0x0004, 2}, {0x0008, 9}, {0x0010, 5}, {0x0020, 6}, {0x0080, LSO_LINGER},
    {0x0100, 10}, {0x1001, LSO_SNDBUF}, {0x1002, LSO_RCVBUF}, {0x1005, LSO_SNDTIMEO}, {0x1006, LSO_RCVTIMEO},
    {0x1007, LSO_ERROR}, {0x1008, 3}};

static int wsaerr(int e) {
    for (unsigned i = 0; i < sizeof emap / sizeof *emap; i++)
        if (emap[i][0] == e) return emap[i][1];
    return -1;
}
static int fail(void) { lasterr = wsaerr(errno); return -1; }
static int sc(long r) { return r == -1 ? fail() : (int)r; }

/* Handles: event objects and threads, numbered from HBASE and never reused. */
typedef struct { int kind, efd, sock, mask, refs; volatile int done; void (*fn)(void *); void *arg; } obj;
enum { EV = 1, TH = 2 };
static obj **tab;
static int ntab, cap;
static pthread_mutex_t mx = PTHREAD_MUTEX_INITIALIZER;
#define LOCK pthread_mutex_lock(&mx)
#define UNLOCK pthread_mutex_unlock(&mx)

static int put(obj *o) {
    LOCK;
    if (ntab == cap) tab = realloc(tab, (cap = cap ? cap * 2 : 64) * sizeof *tab);
    tab[ntab] = o;
    int h = HBASE + ntab++;
    UNLOCK;
    return h;
}
static obj *get(int h, int kind) { /* lock held */
    unsigned i = (unsigned)(h - HBASE);
    obj *o = i < (unsigned)ntab ? tab[i] : 0;
    if (!o || (kind && o->kind != kind)) { lasterr = INVALID_HANDLE; return 0; }
    return o;
}
static void unref(obj *o) { /* lock held */
    if (--o->refs) return;
    if (o->efd >= 0) close(o->efd);
    free(o);
}
static int release(int h, int kind) {
    LOCK;
    obj *o = get(h, kind);
    if (o) { tab[h - HBASE] = 0; unref(o); }
    UNLOCK;
    return o != 0;
}
static void signal_ev(obj *o) { uint64_t one = 1; if (write(o->efd, &one, 8) < 0) {} }

EXPORT int WSAStartup(int ver, uint16_t *data) {
    if (data) { data[0] = (uint16_t)ver; data[1] = 0x0202; }
    return 0;
}
EXPORT int WSAGetLastError(void) { return lasterr; }
EXPORT int WSASetLastError(int e) { lasterr = e; return 0; }

EXPORT int socket(int af, int type, int proto) { return sc(syscall(SYS_socket, af, type | LSOCK_CLOEXEC, proto)); }
EXPORT int bind(int s, const void *a, int n) {
    int on = 1; /* as on Windows, a port held only by closed connections (TIME_WAIT) can be bound again */
    syscall(SYS_setsockopt, s, LSOL, 2 /* SO_REUSEADDR */, &on, 4);
    return sc(syscall(SYS_bind, s, a, n));
}
EXPORT int listen(int s, int backlog) { return sc(syscall(SYS_listen, s, backlog)); }
EXPORT int getsockname(int s, void *a, int *n) { return sc(syscall(SYS_getsockname, s, a, n)); }
EXPORT int connect(int s, const void *a, int n) {
    if (syscall(SYS_connect, s, a, n) == 0) return 0;
    if (errno != EINTR) return fail();
    /* interrupted by a signal: the connect goes on, wait for its outcome */
    struct pollfd p = {s, POLLOUT, 0};
    while (poll(&p, 1, -1) < 0 && errno == EINTR) {}
    int e = 0, l = 4;
    syscall(SYS_getsockopt, s, LSOL, LSO_ERROR, &e, &l);
    if (e) { errno = e; return fail(); }
    return 0;
}
EXPORT int accept(int s, void *a, int *n) {
    int nb = fcntl(s, F_GETFL) & O_NONBLOCK ? LSOCK_NONBLOCK : 0; /* inherits non-blocking mode */
    return sc(syscall(SYS_accept4, s, a, n, LSOCK_CLOEXEC | nb));
}
EXPORT int send(int s, const void *b, int n, int f) { return sc(syscall(SYS_sendto, s, b, n, f | LMSG_NOSIGNAL, 0, 0)); }
EXPORT int recv(int s, void *b, int n, int f) { return sc(syscall(SYS_recvfrom, s, b, n, f, 0, 0)); }

EXPORT int ioctlsocket(int s, int cmd, int *arg) {
    if (cmd == 0x4004667F) return ioctl(s, FIONREAD, arg) == -1 ? fail() : 0; /* FIONREAD */
    if (cmd == (int)0x8004667E) { /* FIONBIO */
        int fl = fcntl(s, F_GETFL);
        if (fl == -1 || fcntl(s, F_SETFL, *arg ? fl | O_NONBLOCK : fl & ~O_NONBLOCK) == -1) return fail();
        return 0;
    }
    lasterr = WSAEINVAL;
    return -1;
}

static int optname(int level, int *name) {
    if (level != 0xffff) return level;
    for (unsigned i = 0; i < sizeof omap / sizeof *omap; i++)
        if (omap[i][0] == *name) { *name = omap[i][1]; return LSOL; }
    return -1;
}
EXPORT int setsockopt(int s, int level, int name, const void *val, int len) {
    if ((level = optname(level, &name)) == -1) { lasterr = WSAENOPROTOOPT; return -1; }
    int lg[2];
    struct timeval tv;
    if (level == LSOL && name == LSO_LINGER && val && len >= 4) {
        lg[0] = ((const uint16_t *)val)[0]; lg[1] = ((const uint16_t *)val)[1];
        val = lg; len = sizeof lg;
    } else if (level == LSOL && (name == LSO_SNDTIMEO || name == LSO_RCVTIMEO) && val && len >= 4) {
        int ms = *(const int *)val;
        tv.tv_sec = ms / 1000; tv.tv_usec = (ms % 1000) * 1000L;
        val = &tv; len = sizeof tv;
    }
    return sc(syscall(SYS_setsockopt, s, level, name, val, len));
}
EXPORT int getsockopt(int s, int level, int name, void *val, int *len) {
    if ((level = optname(level, &name)) == -1) { lasterr = WSAENOPROTOOPT; return -1; }
    if (level == LSOL && (name == LSO_LINGER || name == LSO_SNDTIMEO || name == LSO_RCVTIMEO)) {
        long v[2] = {0, 0}; /* struct linger (two ints) or struct timeval */
        int l = name == LSO_LINGER ? 8 : 16;
        if (!val || !len || *len < 4) { lasterr = 10014; return -1; }
        if (syscall(SYS_getsockopt, s, level, name, v, &l) == -1) return fail();
        if (name == LSO_LINGER) { int *lg = (int *)v; ((uint16_t *)val)[0] = lg[0]; ((uint16_t *)val)[1] = lg[1]; }
        else *(int *)val = (int)(v[0] * 1000 + v[1] / 1000);
        *len = 4;
        return 0;
    }
    if (sc(syscall(SYS_getsockopt, s, level, name, val, len)) == -1) return -1;
    /* Linux reports buffer sizes doubled; Winsock reports the size that was set */
    if (level == LSOL && (name == LSO_SNDBUF || name == LSO_RCVBUF) && *len == 4) *(int *)val /= 2;
    return 0;
}

/* Unties socket s from every event object it was tied to. */
static void detach(int s) { /* lock held */
    for (int i = 0; i < ntab; i++)
        if (tab[i] && tab[i]->kind == EV && tab[i]->sock == s) tab[i]->sock = -1;
}

EXPORT int closesocket(int s) {
    LOCK;
    detach(s); /* WSAEnumNetworkEvents fails from now on */
    UNLOCK;
    syscall(SYS_shutdown, s, 2); /* ends it at once, even while another thread still polls it */
    return close(s) == -1 ? fail() : 0;
}

EXPORT int WSACreateEvent(void) {
    obj *o = calloc(1, sizeof *o);
    o->kind = EV; o->sock = -1; o->refs = 1;
    if ((o->efd = eventfd(0, EFD_NONBLOCK | EFD_CLOEXEC)) == -1) { fail(); free(o); return 0; }
    return put(o);
}
EXPORT int WSACloseEvent(int h) { return release(h, EV); }
EXPORT int CloseHandle(int h) { return release(h, 0); }
EXPORT int CancelIo(int h) { (void)h; return 1; }
EXPORT int SetEvent(int h) {
    LOCK;
    obj *o = get(h, EV);
    if (o) signal_ev(o);
    UNLOCK;
    return o != 0;
}

/* Ties a socket to an event and makes it non-blocking. */
EXPORT int WSAEventSelect(int s, int h, int mask) {
    int fl = fcntl(s, F_GETFL);
    if (fl == -1 || fcntl(s, F_SETFL, fl | O_NONBLOCK) == -1) return fail();
    LOCK;
    obj *o = get(h, EV);
    if (o) { detach(s); o->sock = s; o->mask = mask; }
    UNLOCK;
    return o ? 0 : -1;
}

/* Network events now pending on s: FD_ACCEPT on a listening socket with a waiting connection,
   FD_READ while data waits, FD_CLOSE once the peer has closed and all data was read. */
static int netev(int s, int *err) {
    struct pollfd p = {s, POLLIN, 0};
    if (poll(&p, 1, 0) <= 0 || !(p.revents & (POLLIN | POLLHUP | POLLERR))) return 0;
    int v = 0, l = 4;
    if (syscall(SYS_getsockopt, s, LSOL, LSO_ACCEPTCONN, &v, &l) == 0 && v) return FD_ACCEPT;
    if (ioctl(s, FIONREAD, &v) == 0 && v > 0) return FD_READ;
    v = 0; l = 4;
    syscall(SYS_getsockopt, s, LSOL, LSO_ERROR, &v, &l);
    err[FD_CLOSE_BIT] = v ? wsaerr(v) : 0;
    return FD_CLOSE;
}

/* Fills the event mask and ten error codes (11 ints), and clears the event. */
EXPORT int WSAEnumNetworkEvents(int s, int h, int *out) {
    LOCK;
    obj *o = get(h, EV);
    int ok = o && o->sock == s && s != -1;
    if (ok) {
        uint64_t c;
        if (read(o->efd, &c, 8) < 0) {}
        memset(out, 0, 11 * sizeof(int));
        out[0] = netev(s, out + 1) & o->mask;
    } else if (o) lasterr = 10038;
    UNLOCK;
    return ok ? 0 : -1;
}

static long long now_ms(void) {
    struct timespec t;
    clock_gettime(CLOCK_MONOTONIC, &t);
    return t.tv_sec * 1000LL + t.tv_nsec / 1000000;
}
/* Returns the index of the first event that is set or whose socket has a network event in its
   mask, WAIT_TIMEOUT (258) after ms milliseconds (-1: no limit), -1 on a bad handle. */
EXPORT int WSAWaitForMultipleEvents(int n, const int *hs, int all, int ms, int alertable) {
    (void)all; (void)alertable;
    obj *o[64];
    struct pollfd p[128];
    int res = -1, i, k = 0;
    if (n < 1 || n > 64) { lasterr = WSAEINVAL; return -1; }
    LOCK;
    for (; k < n && (o[k] = get(hs[k], EV)); k++) {
        o[k]->refs++;
        p[2 * k] = (struct pollfd){o[k]->efd, POLLIN, 0};
        p[2 * k + 1] = (struct pollfd){o[k]->mask & (FD_READ | FD_ACCEPT | FD_CLOSE) ? o[k]->sock : -1, POLLIN, 0};
    }
    UNLOCK;
    long long end = now_ms() + ms;
    while (k == n) {
        int r = poll(p, 2 * n, ms < 0 ? -1 : (int)(end - now_ms() > 0 ? end - now_ms() : 0));
        if (r < 0 && errno != EINTR) { res = fail(); break; }
        if (r == 0) { res = WAIT_TIMEOUT; break; }
        for (i = 0; r > 0 && i < n; i++) {
            if (p[2 * i].revents) { res = i; goto done; }
            if (p[2 * i + 1].revents) {
                int e[10], hit;
                LOCK;
                hit = o[i]->sock == p[2 * i + 1].fd && (netev(o[i]->sock, e) & o[i]->mask);
                UNLOCK;
                if (hit) { res = i; goto done; }
                p[2 * i + 1].fd = -1; /* nothing in the mask: stop watching this socket in this wait */
            }
        }
    }
done:
    LOCK;
    while (k-- > 0) unref(o[k]);
    UNLOCK;
    return res;
}

static void *trun(void *arg) {
    obj *o = arg;
    o->fn(o->arg);
    LOCK;
    o->done = 1;
    unref(o);
    UNLOCK;
    return 0;
}
/* Runs fn(param) on a new native thread; the handle is also given as the thread id. */
EXPORT int CreateThread(void *sa, unsigned stack, void (*fn)(void *), void *param, unsigned flags, int *tid) {
    (void)sa; (void)stack; (void)flags;
    obj *o = calloc(1, sizeof *o);
    o->kind = TH; o->efd = -1; o->refs = 2; o->fn = fn; o->arg = param;
    int h = put(o);
    pthread_t t;
    pthread_attr_t at;
    pthread_attr_init(&at);
    pthread_attr_setdetachstate(&at, PTHREAD_CREATE_DETACHED);
    int e = pthread_create(&t, &at, trun, o);
    pthread_attr_destroy(&at);
    if (e) { errno = e; fail(); LOCK; tab[h - HBASE] = 0; free(o); UNLOCK; return 0; }
    if (tid) *tid = h;
    return h;
}
EXPORT int GetExitCodeThread(int h, int *code) {
    LOCK;
    obj *o = get(h, TH);
    if (o) *code = o->done ? 0 : STILL_ACTIVE;
    UNLOCK;
    return o != 0;
}
EXPORT int TerminateThread(int h, int code) {
    (void)code;
    LOCK;
    obj *o = get(h, TH);
    int ok = o && o->done; /* a running thread is not ended: refused */
    if (o && !ok) lasterr = 5;
    UNLOCK;
    return ok;
}
