/*
 * Stands in for Windows' drive letters and backslash paths: an LD_PRELOAD library
 * (bin/libwinpath.so) that gives the suite's Mono programs Windows path semantics
 * on the machine folder $WINHOST_ROOT (see stubs/machine/machine.ini).
 *
 * A path is rewritten when it contains a backslash, contains a drive
 * component "X:" (at the start or right after a '/': Mono turns "C:\a" into
 * "/cwd/C:\a"), or already lies under $WINHOST_ROOT:
 *   ".../X:\a\b"    -> "$WINHOST_ROOT/X/a/b"
 *   "a\b", "/p/a\b" -> "a/b", "/p/a/b"
 * "." and ".." are resolved lexically (never above the drive root), and every
 * component is matched case-insensitively against the disk (exact match wins,
 * else the first readdir() match; missing components keep the given case).
 * All other paths pass through untouched (Mono's own files, /proc, ...).
 * Extras: mkdir() creates missing parents below the drive folder (Mono's
 * CreateDirectory only sees '/' as separator); access(X_OK) succeeds for
 * readable *.exe; /proc/self/mountinfo gets one fake "X:\" entry per drive
 * folder so DriveInfo/GetLogicalDrives list the drives.
 *
 * Environment (WINHOST_ROOT and WINHOST_DRIVELESS are read on every call, so a
 * process may switch machines with setenv / Environment.SetEnvironmentVariable):
 *   WINHOST_ROOT       folder holding the drive folders (C, E, ...). Needed
 *                      for drive mapping; without it only '\' is converted.
 *   WINHOST_DRIVELESS  optional drive letters, e.g. "CE": an absolute path
 *                      without '\' whose first component does not exist in '/'
 *                      (e.g. "/Program Files/x.exe": Mono's Process.Start with
 *                      UseShellExecute=true strips "C:") is looked up there.
 *   WINHOST_NO_DRIVES  set to disable the fake mountinfo entries.
 *   WINHOST_DEBUG      1 = log rewritten paths to stderr, 2 = log every call.
 *
 * Built by the Makefile here into bin/libwinpath.so.
 */
#define _GNU_SOURCE
#include <ctype.h>
#include <dirent.h>
#include <dlfcn.h>
#include <errno.h>
#include <fcntl.h>
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <unistd.h>
#include <utime.h>
#include <sys/inotify.h>
#include <sys/mman.h>
#include <sys/stat.h>
#include <sys/statfs.h>
#include <sys/statvfs.h>
#include <sys/time.h>
#include <sys/types.h>

#define PMAX 4096

static int g_debug, g_inited;

static int (*r_lstat)(const char *, struct stat *), (*r_stat)(const char *, struct stat *);
static DIR *(*r_opendir)(const char *);
static int (*r_mkdir)(const char *, mode_t);

static void init(void)
{
    if (g_inited)
        return;
    const char *d = getenv("WINHOST_DEBUG");
    g_debug = d ? atoi(d) : 0;
    r_lstat = dlsym(RTLD_NEXT, "lstat");
    r_stat = dlsym(RTLD_NEXT, "stat");
    r_opendir = dlsym(RTLD_NEXT, "opendir");
    r_mkdir = dlsym(RTLD_NEXT, "mkdir");
    g_inited = 1;
}
__attribute__((constructor)) static void ctor(void) { init(); }

static const char *env(const char *name)   /* NULL when unset or empty */
{
    const char *v = getenv(name);
    return v && *v ? v : NULL;
}

static void logit(const char *fn, const char *in, const char *out)
{
    char b[2 * PMAX + 64];
    int n = snprintf(b, sizeof b, "[winpath] %s(\"%s\")%s%s%s\n", fn, in ? in : "(null)",
                     out ? " -> \"" : "", out ? out : "", out ? "\"" : "");
    if (n > (int)sizeof b - 1)
        n = sizeof b - 1;
    ssize_t w = write(2, b, n);
    (void)w;
}

static int is_dot(const char *c, size_t n)
{
    return (n == 1 && c[0] == '.') || (n == 2 && c[0] == '.' && c[1] == '.');
}

/* Append component c[0..n) to out (length *ol), fixing its case against the
 * directory 'out' unless an earlier component was already missing. */
static int add_comp(char *out, size_t *ol, const char *c, size_t n, int *missing)
{
    size_t cl = *ol;
    int sep = cl > 0 && out[cl - 1] != '/';
    if (cl + sep + n + 1 > PMAX) {
        errno = ENAMETOOLONG;
        return -1;
    }
    char parent[PMAX];
    memcpy(parent, out, cl);
    parent[cl] = 0;
    if (sep)
        out[cl++] = '/';
    memcpy(out + cl, c, n);
    out[cl + n] = 0;
    *ol = cl + n;
    if (*missing || is_dot(c, n))
        return 0;
    struct stat st;
    if (r_lstat(out, &st) == 0)
        return 0;                         /* exact match */
    DIR *d = r_opendir(parent[0] ? parent : ".");
    int found = 0;
    if (d) {
        struct dirent *e;
        while ((e = readdir(d)) != NULL)
            if (strlen(e->d_name) == n && strncasecmp(e->d_name, c, n) == 0) {
                memcpy(out + cl, e->d_name, n);
                found = 1;
                break;
            }
        closedir(d);
    }
    if (!found)
        *missing = 1;                    /* new component: keep given case */
    return 0;
}

/* position of the last drive component "X:" followed by '\', '/' or end */
static long find_drive(const char *p)
{
    long pos = -1;
    for (size_t i = 0; p[i]; i++)
        if ((i == 0 || p[i - 1] == '/') && isalpha((unsigned char)p[i]) && p[i + 1] == ':' &&
            (p[i + 2] == '\\' || p[i + 2] == '/' || p[i + 2] == 0))
            pos = (long)i;
    return pos;
}

/* does the first component of absolute path p exist in '/'? */
static int first_comp_exists(const char *p, char *first, size_t fsz)
{
    size_t n = strcspn(p + 1, "/");
    if (n + 2 > fsz)
        return 1;
    first[0] = '/';
    memcpy(first + 1, p + 1, n);
    first[n + 1] = 0;
    struct stat st;
    return n == 0 || r_lstat(first, &st) == 0;
}

/* Returns 1 and fills out if 'in' is a Windows path, 0 to pass through,
 * -1 on error.  *plen receives the length of the prefix that is never
 * created or left by "..": the drive folder ("$WINHOST_ROOT/C"), or "/". */
static int map_path(const char *in, char *out, size_t *plen)
{
    init();
    if (!in || !*in)
        return 0;
    const char *root = env("WINHOST_ROOT"), *driveless = env("WINHOST_DRIVELESS");
    long dpos = root ? find_drive(in) : -1;
    int missing = 0;
    char letter = 0;
    const char *rest = in;
    size_t ol = 0, floor;
    size_t rl = root ? strlen(root) : 0;
    while (rl > 1 && root[rl - 1] == '/')
        rl--;
    if (rl + 3 > PMAX) {
        errno = ENAMETOOLONG;
        return -1;
    }
    int under_root = root && dpos < 0 && strncmp(in, root, rl) == 0 && (in[rl] == '/' || !in[rl]);

    if (dpos >= 0) {                          /* ".../X:\rest" */
        letter = (char)toupper((unsigned char)in[dpos]);
        rest = in + dpos + 2;
    } else if (!under_root && !strchr(in, '\\')) {
        /* optional: drive-less absolute path ("/Program Files/x.exe")
         * whose first component does not exist in "/" */
        char first[PMAX];
        if (!(root && driveless && in[0] == '/' && !first_comp_exists(in, first, sizeof first)))
            return 0;                         /* ordinary Linux path */
        letter = (char)toupper((unsigned char)driveless[0]);
        for (const char *l = driveless; *l; l++) {
            char t[PMAX], L = (char)toupper((unsigned char)*l);
            size_t tl = rl;
            int m = 0;
            memcpy(t, root, rl);
            t[rl] = 0;
            add_comp(t, &tl, &L, 1, &m);
            if (add_comp(t, &tl, first + 1, strlen(first + 1), &m) == 0 && !m) {
                letter = L;
                break;
            }
        }
    }
    if (letter || under_root) {
        memcpy(out, root, rl);
        out[ol = rl] = 0;
        if (letter) {
            add_comp(out, &ol, &letter, 1, &missing);
        } else {                              /* first component = drive dir */
            rest = in + rl;
            size_t n = strspn(rest, "/\\"), f = strcspn(rest + n, "/\\");
            if (f && add_comp(out, &ol, rest + n, f, &missing) < 0)
                return -1;
            rest += n + f;
        }
    } else if (in[0] == '/' || in[0] == '\\') {
        strcpy(out, "/");
        ol = 1;
    } else {
        out[0] = 0;
    }
    floor = ol;
    if (plen)
        *plen = floor;
    for (const char *p = rest; *p;) {
        while (*p == '/' || *p == '\\')
            p++;
        if (!*p)
            break;
        const char *s = p;
        while (*p && *p != '/' && *p != '\\')
            p++;
        size_t n = (size_t)(p - s);
        if (n == 1 && s[0] == '.')
            continue;
        if (n == 2 && s[0] == '.' && s[1] == '.') {
            /* Windows resolves ".." lexically and never above the drive root */
            char *last = strrchr(out + floor, '/');
            const char *lastc = last ? last + 1 : out + floor;
            if (ol > floor && strcmp(lastc, "..") != 0) {
                ol = last && (size_t)(last - out) > floor ? (size_t)(last - out) : floor;
                out[ol] = 0;
                struct stat st;
                missing = ol > 0 && r_lstat(out, &st) != 0;
                continue;
            }
            if (floor > 0)
                continue;                     /* "C:\.." == "C:\" */
        }
        if (add_comp(out, &ol, s, n, &missing) < 0)
            return -1;
    }
    if (ol == 0)
        strcpy(out, "."), ol = 1;
    size_t il = strlen(in);
    if ((in[il - 1] == '/' || in[il - 1] == '\\') && out[ol - 1] != '/' && ol + 2 < PMAX)
        out[ol++] = '/', out[ol] = 0;
    return 1;
}

/* MAP(fn, var): rewrite path variable 'var' in place (into a stack buffer) */
#define MAP(fn, var)                                                    \
    char var##_buf[PMAX];                                               \
    do {                                                                \
        int e_ = errno;                                                 \
        int m_ = map_path(var, var##_buf, NULL);                        \
        if (m_ < 0)                                                     \
            return -1;                                                  \
        errno = e_;                                                     \
        if (m_ > 0) {                                                   \
            if (g_debug)                                                \
                logit(fn, var, var##_buf);                              \
            var = var##_buf;                                            \
        } else if (g_debug > 1)                                         \
            logit(fn, var, NULL);                                       \
    } while (0)

#define REAL(name)                                                      \
    static __typeof__(name) *real_;                                     \
    if (!real_)                                                         \
        real_ = (__typeof__(name) *)dlsym(RTLD_NEXT, #name)

/* ------------------------------------------------- drives in mountinfo */
/* Mono's DriveInfo/Directory.GetLogicalDrives parse /proc/self/mountinfo
 * (only entries whose source starts with '/').  Append one fake entry
 * "X:\" per single-letter folder in WINHOST_ROOT, so new DriveInfo(@"C:\")
 * works; its statvfs/statfs("C:\") calls are then mapped like any path. */
static int fake_mountinfo(const char *path, int flags)
{
    const char *root = env("WINHOST_ROOT");
    if (!root || strcmp(path, "/proc/self/mountinfo") != 0 || (flags & O_ACCMODE) != O_RDONLY ||
        getenv("WINHOST_NO_DRIVES"))
        return -2;
    int (*ro)(const char *, int, ...) = dlsym(RTLD_NEXT, "open");
    int src = ro(path, flags), mfd = memfd_create("winpath-mountinfo", flags & O_CLOEXEC ? MFD_CLOEXEC : 0);
    if (src < 0 || mfd < 0) {
        if (mfd >= 0)
            close(mfd);
        return src;
    }
    char b[8192];
    ssize_t n;
    while ((n = read(src, b, sizeof b)) > 0)
        if (write(mfd, b, n) != n)
            break;
    close(src);
    for (char c = 'A'; c <= 'Z'; c++) {
        char dir[PMAX];
        struct stat st;
        for (int lower = 0; lower < 2; lower++) {
            snprintf(dir, sizeof dir, "%s/%c", root, lower ? tolower(c) : c);
            if (stat(dir, &st) == 0 && S_ISDIR(st.st_mode)) {
                dprintf(mfd, "%d 1 0:0 / %c:\\134 rw - winhost %s rw\n", 90000 + c, c, dir);
                break;
            }
        }
    }
    lseek(mfd, 0, SEEK_SET);
    if (g_debug)
        logit("open", path, "(mountinfo + fake drives)");
    return mfd;
}

/* --------------------------------------------------------------- open */
#define OPEN_MODE                                                       \
    mode_t mode = 0;                                                    \
    if (flags & (O_CREAT | O_TMPFILE)) {                                \
        va_list ap;                                                     \
        va_start(ap, flags);                                            \
        mode = va_arg(ap, int);                                         \
        va_end(ap);                                                     \
    }

int open(const char *path, int flags, ...)
{
    OPEN_MODE REAL(open);
    int fd = fake_mountinfo(path, flags);
    if (fd != -2)
        return fd;
    MAP("open", path);
    return real_(path, flags, mode);
}
int open64(const char *path, int flags, ...)
{
    OPEN_MODE REAL(open64);
    int fd = fake_mountinfo(path, flags);
    if (fd != -2)
        return fd;
    MAP("open64", path);
    return real_(path, flags, mode);
}
int openat(int fd, const char *path, int flags, ...)
{ OPEN_MODE REAL(openat); MAP("openat", path); return real_(fd, path, flags, mode); }
int openat64(int fd, const char *path, int flags, ...)
{ OPEN_MODE REAL(openat64); MAP("openat64", path); return real_(fd, path, flags, mode); }
int __open_2(const char *path, int flags);
int __open_2(const char *path, int flags)
{ REAL(__open_2); MAP("__open_2", path); return real_(path, flags); }
int __open64_2(const char *path, int flags);
int __open64_2(const char *path, int flags)
{ REAL(__open64_2); MAP("__open64_2", path); return real_(path, flags); }
int __openat_2(int fd, const char *path, int flags);
int __openat_2(int fd, const char *path, int flags)
{ REAL(__openat_2); MAP("__openat_2", path); return real_(fd, path, flags); }
int creat(const char *path, mode_t mode)
{ REAL(creat); MAP("creat", path); return real_(path, mode); }
int creat64(const char *path, mode_t mode)
{ REAL(creat64); MAP("creat64", path); return real_(path, mode); }

/* fopen & co. return pointers: use a variant of MAP returning NULL */
#define MAPP(fn, var)                                                   \
    char var##_buf[PMAX];                                               \
    do {                                                                \
        int e_ = errno;                                                 \
        int m_ = map_path(var, var##_buf, NULL);                        \
        if (m_ < 0)                                                     \
            return NULL;                                                \
        errno = e_;                                                     \
        if (m_ > 0) {                                                   \
            if (g_debug)                                                \
                logit(fn, var, var##_buf);                              \
            var = var##_buf;                                            \
        } else if (g_debug > 1)                                         \
            logit(fn, var, NULL);                                       \
    } while (0)

FILE *fopen(const char *path, const char *m)
{ REAL(fopen); MAPP("fopen", path); return real_(path, m); }
FILE *fopen64(const char *path, const char *m)
{ REAL(fopen64); MAPP("fopen64", path); return real_(path, m); }
FILE *freopen(const char *path, const char *m, FILE *f)
{ REAL(freopen); MAPP("freopen", path); return real_(path, m, f); }
DIR *opendir(const char *path)
{ REAL(opendir); MAPP("opendir", path); return real_(path); }
char *realpath(const char *path, char *resolved)
{ REAL(realpath); MAPP("realpath", path); return real_(path, resolved); }
char *canonicalize_file_name(const char *path)
{ REAL(canonicalize_file_name); MAPP("canonicalize_file_name", path); return real_(path); }

/* --------------------------------------------------------------- stat */
int stat(const char *path, struct stat *b)
{ REAL(stat); MAP("stat", path); return real_(path, b); }
int lstat(const char *path, struct stat *b)
{ REAL(lstat); MAP("lstat", path); return real_(path, b); }
int stat64(const char *path, struct stat64 *b)
{ REAL(stat64); MAP("stat64", path); return real_(path, b); }
int lstat64(const char *path, struct stat64 *b)
{ REAL(lstat64); MAP("lstat64", path); return real_(path, b); }
int fstatat(int fd, const char *path, struct stat *b, int fl)
{ REAL(fstatat); MAP("fstatat", path); return real_(fd, path, b, fl); }
int fstatat64(int fd, const char *path, struct stat64 *b, int fl)
{ REAL(fstatat64); MAP("fstatat64", path); return real_(fd, path, b, fl); }
int statx(int fd, const char *path, int fl, unsigned mask, struct statx *b)
{ REAL(statx); MAP("statx", path); return real_(fd, path, fl, mask, b); }
int statfs(const char *path, struct statfs *b)
{ REAL(statfs); MAP("statfs", path); return real_(path, b); }
int statfs64(const char *path, struct statfs64 *b)
{ REAL(statfs64); MAP("statfs64", path); return real_(path, b); }
int statvfs(const char *path, struct statvfs *b)
{ REAL(statvfs); MAP("statvfs", path); return real_(path, b); }
int statvfs64(const char *path, struct statvfs64 *b)
{ REAL(statvfs64); MAP("statvfs64", path); return real_(path, b); }
/* Windows has no x bit: Mono's Process.Start(UseShellExecute=false) checks
 * access(X_OK) before running a (managed) .exe, so treat readable *.exe on
 * Windows paths, or links to them, as executable. */
int access(const char *path, int m)
{
    REAL(access);
    const char *orig = path;
    MAP("access", path);
    size_t l = strlen(path);
    struct stat st;
    if (path != orig && (m & X_OK) && l > 4 && strcasecmp(path + l - 4, ".exe") == 0 &&
        r_stat(path, &st) == 0 && S_ISREG(st.st_mode))
        m = (m & ~X_OK) | R_OK;
    return real_(path, m);
}
int faccessat(int fd, const char *path, int m, int fl)
{ REAL(faccessat); MAP("faccessat", path); return real_(fd, path, m, fl); }
int euidaccess(const char *path, int m)
{ REAL(euidaccess); MAP("euidaccess", path); return real_(path, m); }
int eaccess(const char *path, int m)
{ REAL(eaccess); MAP("eaccess", path); return real_(path, m); }
ssize_t readlink(const char *path, char *b, size_t n)
{ REAL(readlink); MAP("readlink", path); return real_(path, b, n); }
ssize_t readlinkat(int fd, const char *path, char *b, size_t n)
{ REAL(readlinkat); MAP("readlinkat", path); return real_(fd, path, b, n); }

/* --------------------------------------------------------- modification */
/* mkdir: Mono's Directory.CreateDirectory only sees '/' as separator, so for
 * "/cwd/E:\a\b\c" it calls mkdir once; create the missing parents here. */
static int mkdir_p(const char *fn, const char *path, mode_t mode, int fd)
{
    REAL(mkdirat);
    char buf[PMAX];
    size_t pl = 0;
    int e = errno, m = map_path(path, buf, &pl);
    if (m < 0)
        return -1;
    errno = e;
    if (m == 0) {
        if (g_debug > 1)
            logit(fn, path, NULL);
        return fd == AT_FDCWD ? r_mkdir(path, mode) : real_(fd, path, mode);
    }
    if (g_debug)
        logit(fn, path, buf);
    size_t len = strlen(buf);
    for (size_t i = pl + 1; i + 1 < len; i++)
        if (buf[i] == '/') {
            buf[i] = 0;
            r_mkdir(buf, 0777);
            buf[i] = '/';
        }
    errno = e;
    return fd == AT_FDCWD || buf[0] == '/' ? r_mkdir(buf, mode) : real_(fd, buf, mode);
}
int mkdir(const char *path, mode_t mode) { return mkdir_p("mkdir", path, mode, AT_FDCWD); }
int mkdirat(int fd, const char *path, mode_t mode) { return mkdir_p("mkdirat", path, mode, fd); }

int rmdir(const char *path)
{ REAL(rmdir); MAP("rmdir", path); return real_(path); }
int unlink(const char *path)
{ REAL(unlink); MAP("unlink", path); return real_(path); }
int unlinkat(int fd, const char *path, int fl)
{ REAL(unlinkat); MAP("unlinkat", path); return real_(fd, path, fl); }
int remove(const char *path)
{ REAL(remove); MAP("remove", path); return real_(path); }
int rename(const char *a, const char *b)
{ REAL(rename); MAP("rename", a); MAP("rename", b); return real_(a, b); }
int renameat(int fa, const char *a, int fb, const char *b)
{ REAL(renameat); MAP("renameat", a); MAP("renameat", b); return real_(fa, a, fb, b); }
int renameat2(int fa, const char *a, int fb, const char *b, unsigned fl)
{ REAL(renameat2); MAP("renameat2", a); MAP("renameat2", b); return real_(fa, a, fb, b, fl); }
int link(const char *a, const char *b)
{ REAL(link); MAP("link", a); MAP("link", b); return real_(a, b); }
int linkat(int fa, const char *a, int fb, const char *b, int fl)
{ REAL(linkat); MAP("linkat", a); MAP("linkat", b); return real_(fa, a, fb, b, fl); }
int symlink(const char *a, const char *b)
{ REAL(symlink); MAP("symlink", a); MAP("symlink", b); return real_(a, b); }
int symlinkat(const char *a, int fd, const char *b)
{ REAL(symlinkat); MAP("symlinkat", a); MAP("symlinkat", b); return real_(a, fd, b); }
int chmod(const char *path, mode_t m)
{ REAL(chmod); MAP("chmod", path); return real_(path, m); }
int fchmodat(int fd, const char *path, mode_t m, int fl)
{ REAL(fchmodat); MAP("fchmodat", path); return real_(fd, path, m, fl); }
int chown(const char *path, uid_t u, gid_t g)
{ REAL(chown); MAP("chown", path); return real_(path, u, g); }
int lchown(const char *path, uid_t u, gid_t g)
{ REAL(lchown); MAP("lchown", path); return real_(path, u, g); }
int fchownat(int fd, const char *path, uid_t u, gid_t g, int fl)
{ REAL(fchownat); MAP("fchownat", path); return real_(fd, path, u, g, fl); }
int truncate(const char *path, off_t l)
{ REAL(truncate); MAP("truncate", path); return real_(path, l); }
int truncate64(const char *path, off64_t l)
{ REAL(truncate64); MAP("truncate64", path); return real_(path, l); }
int utime(const char *path, const struct utimbuf *t)
{ REAL(utime); MAP("utime", path); return real_(path, t); }
int utimes(const char *path, const struct timeval t[2])
{ REAL(utimes); MAP("utimes", path); return real_(path, t); }
int lutimes(const char *path, const struct timeval t[2])
{ REAL(lutimes); MAP("lutimes", path); return real_(path, t); }
int utimensat(int fd, const char *path, const struct timespec t[2], int fl)
{ REAL(utimensat); MAP("utimensat", path); return real_(fd, path, t, fl); }
int inotify_add_watch(int fd, const char *path, uint32_t mask)
{ REAL(inotify_add_watch); MAP("inotify_add_watch", path); return real_(fd, path, mask); }

/* ------------------------------------------------------ cwd / processes */
int chdir(const char *path)
{ REAL(chdir); MAP("chdir", path); return real_(path); }
int execve(const char *path, char *const argv[], char *const envp[])
{ REAL(execve); MAP("execve", path); return real_(path, argv, envp); }
int execv(const char *path, char *const argv[])
{ REAL(execv); MAP("execv", path); return real_(path, argv); }
int execvp(const char *path, char *const argv[])
{ REAL(execvp); MAP("execvp", path); return real_(path, argv); }
int execvpe(const char *path, char *const argv[], char *const envp[])
{ REAL(execvpe); MAP("execvpe", path); return real_(path, argv, envp); }
