/*
 * libburnmanager.so - stands in for the disc burner device and its burn manager library
 * (BurnManager.dll: BM_Init, BM_DeInit, BM_EjectODD, BM_LockODD, BM_GetDiscInfo,
 * BM_ClearFileList, AddFileToFileList, BM_BurnDisc).
 *
 * Drive <n> is section [CdRom<n>] of $WINHOST_ROOT/machine.ini (Burner=1|0, Disc=Blank|Written|None,
 * DiscType=CD|DVD|DVD_DL, CapacityMB) with its folder $WINHOST_ROOT/CdRom<n>.
 * A burned disc is the folder CdRom<n>/<label>/ (<label>_2, _3 ... if taken) holding the queued
 * files, and beside it CdRom<n>/<folder>.ini noting label, boot image, UDF, verify and the result.
 * Burning sets Disc=Written; eject puts the next blank disc in (Disc=Blank).
 * Sources are Windows paths opened with plain libc calls: the LD_PRELOADed libwinpath maps them.
 * Progress goes to the given window as message 1526 through libuser32's PostMessage.
 * Error codes are those of the engine's burn-error table (Dlg_BurnError).
 */
#define _GNU_SOURCE
#include <dirent.h>
#include <dlfcn.h>
#include <fcntl.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>
#include <time.h>
#include <unistd.h>

#define EXPORT __attribute__((visibility("default")))
#define MAXODD 32
#define STEP_MS 10                     /* device pace: each percent of burn or verify takes this long */

enum { WP_PROGRESS = 60500, WP_ELAPSED = 60501, WP_REMAINING = 60502, WP_BURN_ERROR = 60503,
       WP_FINISH = 60504, WP_VERIFY_PROGRESS = 60510, WP_VERIFY_ERROR = 60511 };
enum { E_READ = 10, E_WRITE = 11, E_NOFILE = 24, E_NOBURNER = 17, E_PARAM = 200, E_NODRIVE = 410,
       E_SEQUENCE = 412, E_NOTREADY = 1002, E_REMOVAL = 1005, E_MISCOMPARE = 1011,
       E_NOMEDIUM = 1015, E_NOSPACE = 1018, E_DISCFULL = 1019 };

/* C# struct with default marshalling: bool fields are 4-byte BOOLs, long is 8 bytes at offset 16 */
typedef struct { int32_t bBlankDisc, nDiscType, bBurnable; int64_t nTotalDiscSpace, nAvailableDiscSpace; } DISC_MEDIA_INFO;

typedef struct { int isFile; char *src, *dest; } entry_t;     /* queued by AddFileToFileList */
typedef struct { char *src, *dst; int64_t size; } pair_t;      /* size -1: a folder to create */
typedef struct { int present, burner, type; char disc[16]; int64_t cap; } drive_t;
typedef struct {
  int hwnd, odd, bootable, verify, udf; char *boot, *label, *root;
  entry_t *e; int ne; pair_t *p; int np, cp; int64_t total, done; time_t t0;
} job_t;

static pthread_mutex_t mu = PTHREAD_MUTEX_INITIALIZER;
static entry_t *list; static int nlist, caplist;
static int locked[MAXODD], busy[MAXODD];

/* ------------------------------------------------------------------ machine.ini */
static char *read_all(const char *path)
{
  int fd = open(path, O_RDONLY); if (fd < 0) return NULL;
  size_t n = 0, cap = 4096; char *b = malloc(cap); ssize_t r;
  while ((r = read(fd, b + n, cap - n - 1)) > 0) if ((n += r) + 1 >= cap) b = realloc(b, cap *= 2);
  close(fd); b[n] = 0; return b;
}

static char *ini_file(const char *root) { char *s; return asprintf(&s, "%s/machine.ini", root) < 0 ? NULL : s; }

/* Finds [CdRom<odd>] and, if key, its key line. Returns 0 no section, 1 section only, 2 key found;
   *at = start of the key line (or of the line after the header), *vs, *ve = the value. */
static int ini_find(const char *txt, int odd, const char *key, const char **at, const char **vs, const char **ve)
{
  char sec[32]; snprintf(sec, sizeof sec, "[CdRom%d]", odd);
  int in = 0, found = 0;
  for (const char *l = txt; *l; ) {
    const char *e = strchr(l, '\n'); if (!e) e = l + strlen(l);
    const char *s = l; while (s < e && (*s == ' ' || *s == '\t')) s++;
    if (*s == '[') {
      if (in) return found;
      in = !strncasecmp(s, sec, strlen(sec));
      if (in) { found = 1; *at = *e ? e + 1 : e; }
    } else if (in && key && !strncasecmp(s, key, strlen(key))) {
      const char *q = s + strlen(key); while (*q == ' ') q++;
      if (*q == '=') {
        q++; while (*q == ' ') q++;
        const char *z = e; while (z > q && (z[-1] == '\r' || z[-1] == ' ')) z--;
        *at = l; *vs = q; *ve = z; return 2;
      }
    }
    l = *e ? e + 1 : e;
  }
  return found;
}

static int ini_get(const char *root, int odd, const char *key, char *out, size_t n)
{
  char *f = ini_file(root), *t = f ? read_all(f) : NULL; const char *at, *vs, *ve; int r = 0;
  if (t && (r = ini_find(t, odd, key, &at, &vs, &ve)) == 2)
    snprintf(out, n, "%.*s", (int)(ve - vs), vs);
  free(f); free(t); return r;
}

static int ini_set(const char *root, int odd, const char *key, const char *val)
{
  char *f = ini_file(root), *t = f ? read_all(f) : NULL, *tmp = NULL, *o = NULL; const char *at, *vs, *ve; int ok = 0;
  if (!t) goto out;
  int r = ini_find(t, odd, key, &at, &vs, &ve), len;
  if (r == 2) len = asprintf(&o, "%.*s%s=%s%s", (int)(at - t), t, key, val, ve);
  else if (r == 1) len = asprintf(&o, "%.*s%s%s=%s\n%s", (int)(at - t), t, at[-1] == '\n' ? "" : "\n", key, val, at);
  else len = asprintf(&o, "%s\n[CdRom%d]\n%s=%s\n", t, odd, key, val);
  if (len < 0 || asprintf(&tmp, "%s.bm%d", f, (int)getpid()) < 0) goto out;
  int fd = open(tmp, O_WRONLY | O_CREAT | O_TRUNC, 0644);
  if (fd >= 0) { ok = write(fd, o, len) == len; close(fd); ok = ok && !rename(tmp, f); }
out:
  free(f); free(t); free(tmp); free(o); return ok;
}

static int get_drive(const char *root, int odd, drive_t *d)  /* 0 or error code */
{
  char v[64] = "";
  memset(d, 0, sizeof *d);
  if (!root || odd < 0 || odd >= MAXODD || !ini_get(root, odd, NULL, v, sizeof v)) return E_NODRIVE;
  d->present = 1;
  if (ini_get(root, odd, "Burner", v, sizeof v) == 2) d->burner = atoi(v) == 1;
  if (ini_get(root, odd, "Disc", d->disc, sizeof d->disc) != 2) strcpy(d->disc, "None");
  if (ini_get(root, odd, "DiscType", v, sizeof v) == 2)
    d->type = !strcasecmp(v, "CD") ? 1 : !strcasecmp(v, "DVD") ? 2 : !strcasecmp(v, "DVD_DL") ? 3 : 0;
  if (ini_get(root, odd, "CapacityMB", v, sizeof v) == 2) d->cap = atoll(v) * 1048576LL;
  return strcasecmp(d->disc, "None") ? 0 : E_NOMEDIUM;
}

/* ------------------------------------------------------------------ messages */
typedef int (*post_fn)(int, int, int, int);
static post_fn get_post(void)
{
  static post_fn p; Dl_info di;
  if (!p) p = (post_fn)dlsym(RTLD_DEFAULT, "PostMessage");       /* LD_PRELOADed libuser32 */
  if (!p && dladdr((void *)get_post, &di) && di.dli_fname) {     /* else libuser32.so beside us */
    char path[4096]; snprintf(path, sizeof path, "%s", di.dli_fname);
    char *s = strrchr(path, '/'); snprintf(s ? s + 1 : path, sizeof path - (s ? s + 1 - path : 0), "libuser32.so");
    void *h = dlopen(path, RTLD_NOW); if (h) p = (post_fn)dlsym(h, "PostMessage");
  }
  return p;
}
static void post(job_t *j, int wp, int lp) { post_fn p = get_post(); if (p) p(j->hwnd, 1526, wp, lp); }

/* ------------------------------------------------------------------ exports */
EXPORT int BM_Init(void)
{
  const char *root = getenv("WINHOST_ROOT"); char v[16];
  for (int i = 0; root && i < MAXODD; i++)
    if (ini_get(root, i, "Burner", v, sizeof v) == 2 && atoi(v) == 1) return 0;
  return E_NOBURNER;
}

EXPORT int BM_DeInit(void)
{
  pthread_mutex_lock(&mu);
  int r = 0;
  for (int i = 0; i < MAXODD; i++) if (busy[i]) r = E_SEQUENCE;
  if (!r) memset(locked, 0, sizeof locked);
  pthread_mutex_unlock(&mu);
  return r;
}

EXPORT int BM_LockODD(int odd, int bLock)
{
  drive_t d;
  if (get_drive(getenv("WINHOST_ROOT"), odd, &d) == E_NODRIVE) return 0;
  locked[odd] = bLock != 0;
  return 1;
}

EXPORT int BM_EjectODD(int odd)
{
  drive_t d; const char *root = getenv("WINHOST_ROOT");
  if (get_drive(root, odd, &d) == E_NODRIVE) return E_NODRIVE;
  if (busy[odd]) return E_NOTREADY;
  if (locked[odd]) return E_REMOVAL;
  return ini_set(root, odd, "Disc", "Blank") ? 0 : E_WRITE;       /* the next blank disc goes in */
}

EXPORT int BM_GetDiscInfo(int odd, DISC_MEDIA_INFO *info)
{
  drive_t d; int r;
  if (!info) return E_PARAM;
  if ((r = get_drive(getenv("WINHOST_ROOT"), odd, &d))) return r;
  int blank = !strcasecmp(d.disc, "Blank");
  info->bBlankDisc = blank;
  info->nDiscType = d.type;
  info->bBurnable = d.burner && blank && d.type;
  info->nTotalDiscSpace = d.cap;
  info->nAvailableDiscSpace = blank ? d.cap : 0;
  return 0;
}

EXPORT int BM_ClearFileList(void)
{
  pthread_mutex_lock(&mu);
  for (int i = 0; i < nlist; i++) { free(list[i].src); free(list[i].dest); }
  nlist = 0;
  pthread_mutex_unlock(&mu);
  return 0;
}

EXPORT int AddFileToFileList(int isFile, const char *src, const char *destDir)
{
  if (!src || !*src) return E_PARAM;
  pthread_mutex_lock(&mu);
  if (nlist == caplist) list = realloc(list, (caplist = caplist ? caplist * 2 : 64) * sizeof *list);
  list[nlist++] = (entry_t){ isFile != 0, strdup(src), strdup(destDir ? destDir : "") };
  pthread_mutex_unlock(&mu);
  return 0;
}

/* ------------------------------------------------------------------ burning */
static void add_pair(job_t *j, const char *src, const char *dst, int64_t size)
{
  if (j->np == j->cp) j->p = realloc(j->p, (j->cp = j->cp ? j->cp * 2 : 64) * sizeof *j->p);
  j->p[j->np++] = (pair_t){ strdup(src), strdup(dst), size };
  if (size > 0) j->total += size;
}

static int plan(job_t *j, const char *src, const char *dst)  /* 0 or error code */
{
  struct stat st;
  if (stat(src, &st)) return E_NOFILE;
  if (!S_ISDIR(st.st_mode)) { add_pair(j, src, dst, st.st_size); return 0; }
  add_pair(j, src, dst, -1);
  DIR *d = opendir(src); struct dirent *e; int r = 0;
  if (!d) return E_READ;
  char sep = strchr(src, '\\') ? '\\' : '/';
  while (!r && (e = readdir(d))) {
    if (!strcmp(e->d_name, ".") || !strcmp(e->d_name, "..")) continue;
    char *s, *t;
    if (asprintf(&s, "%s%c%s", src, sep, e->d_name) < 0 || asprintf(&t, "%s/%s", dst, e->d_name) < 0) { r = E_PARAM; break; }
    r = plan(j, s, t); free(s); free(t);
  }
  closedir(d);
  return r;
}

static void mkdirs(const char *path)
{
  char *p = strdup(path);
  for (char *s = p + 1; *s; s++) if (*s == '/') { *s = 0; mkdir(p, 0755); *s = '/'; }
  mkdir(p, 0755); free(p);
}

/* Posts every whole percent up to done/total, pacing the device; also the time left. */
static void progress(job_t *j, int wp, int *last, int64_t done)
{
  int pct = j->total ? (int)(done * 100 / j->total) : 100;
  while (*last < pct) {
    post(j, wp, ++*last);
    if (wp == WP_PROGRESS && *last < 100) {
      int el = (int)(time(NULL) - j->t0);
      post(j, WP_ELAPSED, el);
      post(j, WP_REMAINING, el * (100 - *last) / *last);
    }
    usleep(STEP_MS * 1000);
  }
}

static int copy_file(job_t *j, pair_t *p, int *last)
{
  char *dir = strdup(p->dst); *strrchr(dir, '/') = 0; mkdirs(dir); free(dir);
  int in = open(p->src, O_RDONLY), out = in < 0 ? -1 : open(p->dst, O_WRONLY | O_CREAT | O_TRUNC, 0644), r = 0;
  char buf[1 << 16]; ssize_t n = 0;
  if (in < 0) return E_READ;
  if (out < 0) { close(in); return E_WRITE; }
  while (!r && (n = read(in, buf, sizeof buf)) > 0) {
    if (write(out, buf, n) != n) r = E_WRITE;
    progress(j, WP_PROGRESS, last, j->done += n);
  }
  if (n < 0) r = E_READ;
  close(in); if (close(out)) r = E_WRITE;
  return r;
}

static int compare_file(job_t *j, pair_t *p, int *last)
{
  char a[1 << 16], b[1 << 16]; ssize_t n; int r = 0;
  int x = open(p->src, O_RDONLY), y = open(p->dst, O_RDONLY);
  if (x < 0 || y < 0) r = E_MISCOMPARE;
  while (!r && (n = read(x, a, sizeof a)) > 0) {
    if (read(y, b, n) != n || memcmp(a, b, n)) r = E_MISCOMPARE;
    progress(j, WP_VERIFY_PROGRESS, last, j->done += n);
  }
  if (!r && read(y, b, 1) != 0) r = E_MISCOMPARE;
  if (x >= 0) close(x);
  if (y >= 0) close(y);
  return r;
}

static void note(job_t *j, const char *disc, int result)
{
  char *f; if (asprintf(&f, "%s.ini", disc) < 0) return;
  int fd = open(f, O_WRONLY | O_CREAT | O_TRUNC, 0644);
  if (fd >= 0) {
    dprintf(fd, "[Disc]\nLabel=%s\nBootable=%d\nBootImage=%s\nUDF=%d\nVerify=%d\nItems=%d\nBytes=%lld\nResult=%d\n",
            j->label, j->bootable, j->bootable ? j->boot : "", j->udf, j->verify, j->np, (long long)j->total, result);
    close(fd);
  }
  free(f);
}

static int burn(job_t *j, char **disc)  /* returns 0, or error code; negative = verify error */
{
  drive_t d; struct stat st; int r, last = 0; int64_t bootsz = 0;
  if ((r = get_drive(j->root, j->odd, &d))) return r;
  if (!d.burner) return E_NOBURNER;
  if (strcasecmp(d.disc, "Blank")) return E_DISCFULL;
  if (j->bootable && stat(j->boot, &st)) return E_NOFILE;
  if (j->bootable) j->total += bootsz = st.st_size;               /* the boot image takes room too */
  /* each burned disc is its own folder: CdRom<n>/<label>[_k] */
  char *base = NULL;
  for (int k = 1; !base || !lstat(base, &st); k++) {
    free(base);
    if ((k == 1 ? asprintf(&base, "%s/CdRom%d/%s", j->root, j->odd, j->label)
                : asprintf(&base, "%s/CdRom%d/%s_%d", j->root, j->odd, j->label, k)) < 0) return E_PARAM;
  }
  for (int i = 0; i < j->ne; i++) {
    entry_t *e = &j->e[i]; char *dd = strdup(e->dest), *dst;
    for (char *s = dd; *s; s++) if (*s == '\\') *s = '/';
    const char *nm = e->src + strlen(e->src);
    while (nm > e->src && (nm[-1] == '\\' || nm[-1] == '/')) nm--;
    const char *b = nm; while (b > e->src && b[-1] != '\\' && b[-1] != '/' && b[-1] != ':') b--;
    char *src = strndup(e->src, nm - e->src);
    if (asprintf(&dst, "%s/%s/%.*s", base, dd, (int)(nm - b), b) < 0) dst = NULL;
    r = dst ? plan(j, src, dst) : E_PARAM;
    free(dd); free(src); free(dst);
    if (r) { free(base); return r; }
  }
  if (j->total > d.cap) { free(base); return E_NOSPACE; }
  *disc = base;
  ini_set(j->root, j->odd, "Disc", "Written");                     /* from here on the disc is used */
  mkdirs(base);
  for (int i = 0; i < j->np && !r; i++)
    if (j->p[i].size < 0) mkdirs(j->p[i].dst); else r = copy_file(j, &j->p[i], &last);
  if (j->bootable) progress(j, WP_PROGRESS, &last, j->done += bootsz);
  if (r) return r;
  progress(j, WP_PROGRESS, &last, j->total);
  if (!j->verify) return 0;
  j->done = 0; last = 0;
  for (int i = 0; i < j->np && !r; i++) if (j->p[i].size >= 0) r = compare_file(j, &j->p[i], &last);
  if (r) return -r;
  j->done = j->total; progress(j, WP_VERIFY_PROGRESS, &last, j->total);
  return 0;
}

static void *burn_thread(void *arg)
{
  job_t *j = arg; char *disc = NULL;
  int r = burn(j, &disc);
  if (disc) note(j, disc, r < 0 ? -r : r);
  post(j, r > 0 ? WP_BURN_ERROR : r < 0 ? WP_VERIFY_ERROR : WP_FINISH, r < 0 ? -r : r);
  pthread_mutex_lock(&mu); busy[j->odd] = 0; pthread_mutex_unlock(&mu);
  for (int i = 0; i < j->ne; i++) { free(j->e[i].src); free(j->e[i].dest); }
  for (int i = 0; i < j->np; i++) { free(j->p[i].src); free(j->p[i].dst); }
  free(j->e); free(j->p); free(j->boot); free(j->label); free(j->root); free(disc); free(j);
  return NULL;
}

EXPORT int BM_BurnDisc(int hwnd, int odd, int bootable, const char *bootIso, const char *label, int verify, int udf)
{
  const char *root = getenv("WINHOST_ROOT");
  if (!root || odd < 0 || odd >= MAXODD) return E_NODRIVE;
  pthread_mutex_lock(&mu);
  if (busy[odd]) { pthread_mutex_unlock(&mu); return E_SEQUENCE; }
  job_t *j = calloc(1, sizeof *j);
  *j = (job_t){ .hwnd = hwnd, .odd = odd, .bootable = bootable != 0, .verify = verify != 0, .udf = udf != 0,
                .boot = strdup(bootIso ? bootIso : ""), .root = strdup(root), .t0 = time(NULL) };
  j->label = strdup(label && *label ? label : "Disc");
  for (char *s = j->label; *s; s++) if (strchr("/\\:*?\"<>|", *s)) *s = '_';
  j->e = malloc((nlist + 1) * sizeof *j->e); j->ne = nlist;      /* the list stays queued */
  for (int i = 0; i < nlist; i++) j->e[i] = (entry_t){ list[i].isFile, strdup(list[i].src), strdup(list[i].dest) };
  busy[odd] = 1;
  pthread_mutex_unlock(&mu);
  pthread_t t;
  if (pthread_create(&t, NULL, burn_thread, j)) { busy[odd] = 0; return E_SEQUENCE; }
  pthread_detach(t);
  return 0;
}
