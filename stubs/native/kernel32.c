/*
 * Stands in for kernel32.dll (bin/libkernel32.so): the calls the suite's P/Invokes make,
 * answered from the machine folder $WINHOST_ROOT and its machine.ini.
 *  Get/WritePrivateProfileString  INI files at Windows paths. The paths are passed as they
 *                                 are to libc, where the LD_PRELOADed libwinpath.so maps them.
 *  GetLogicalDrives               a bit per single-letter entry in $WINHOST_ROOT
 *  DefineDosDevice                flags 1 / 7: make / remove the letter link "X -> HarddiskN/PartitionM"
 *  GetDiskFreeSpaceEx             SizeMB of the letter's partition (CapacityMB of an optical drive's
 *                                 disc) from machine.ini, less the bytes stored under its folder
 *  QueryPerformanceFrequency, GetSystemPowerStatus ([System] ACLineStatus), SetThreadExecutionState
 * Strings are UTF-8 (Mono's default P/Invoke marshalling); BOOL results are 1/0.
 */
#define _GNU_SOURCE
#include <ctype.h>
#include <dirent.h>
#include <ftw.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <unistd.h>
#include <sys/stat.h>

#define PMAX 4096

/* ------------------------------------------------------------------ INI files */
typedef struct { const char *p; size_t n; } span;

static span trim(const char *p, size_t n)
{
  while (n && isspace((unsigned char)*p)) p++, n--;
  while (n && isspace((unsigned char)p[n - 1])) n--;
  return (span){ p, n };
}

static int same(span a, const char *b)
{
  return strlen(b) == a.n && strncasecmp(a.p, b, a.n) == 0;
}

/* A bare file name lies in the Windows folder, as on Windows. */
static const char *ini_path(const char *file, char *buf)
{
  if (strpbrk(file, "\\/")) return file;
  snprintf(buf, PMAX, "C:\\Windows\\%s", file);
  return buf;
}

/* Whole file, NUL-terminated and ending in a newline; NULL when it cannot be read. */
static char *slurp(const char *file)
{
  char pb[PMAX];
  FILE *f = fopen(ini_path(file, pb), "rb");
  if (!f) return NULL;
  char *s = NULL; size_t n = 0;
  FILE *m = open_memstream(&s, &n);
  char b[8192]; size_t k;
  while ((k = fread(b, 1, sizeof b, f)) > 0) fwrite(b, 1, k, m);
  fclose(f);
  fflush(m);
  if (n && s[n - 1] != '\n') fputs("\r\n", m);
  fclose(m);
  return s;
}

/* Locate section sect (lines [*s0, *s1): header .. before next header) and key in it (*kl, NULL
 * if absent). Offsets are byte positions in text. Returns 0 when the section is missing. */
static int ini_find(const char *text, const char *sect, const char *key,
                    size_t *s0, size_t *s1, size_t *k0, size_t *k1, span *val, size_t *last)
{
  int in = 0, found = 0;
  *k0 = *k1 = (size_t)-1;
  for (const char *p = text; *p;) {
    const char *e = strchr(p, '\n');
    size_t len = e ? (size_t)(e - p) + 1 : strlen(p);
    span l = trim(p, len);
    size_t at = (size_t)(p - text);
    if (l.n && l.p[0] == '[') {
      const char *c = memchr(l.p, ']', l.n);
      if (in) { *s1 = at; return 1; }
      if (c && same(trim(l.p + 1, (size_t)(c - l.p) - 1), sect)) in = found = 1, *s0 = at, *last = at + len;
    } else if (in && l.n && l.p[0] != ';') {
      const char *eq = memchr(l.p, '=', l.n);
      *last = at + len;
      if (key && eq && *k0 == (size_t)-1 && same(trim(l.p, (size_t)(eq - l.p)), key)) {
        *k0 = at; *k1 = at + len;
        *val = trim(eq + 1, l.n - (size_t)(eq + 1 - l.p));
      }
    }
    p += len;
  }
  *s1 = strlen(text);
  return found;
}

unsigned GetPrivateProfileString(const char *sect, const char *key, const char *def,
                                 char *ret, unsigned size, const char *file)
{
  if (!ret || !size) return 0;
  char *text = file && sect && key ? slurp(file) : NULL;
  size_t s0, s1, k0, k1, last;
  span v = trim(def ? def : "", def ? strlen(def) : 0);
  if (text && ini_find(text, sect, key, &s0, &s1, &k0, &k1, &v, &last) && k0 != (size_t)-1
      && v.n >= 2 && (v.p[0] == '"' || v.p[0] == '\'') && v.p[v.n - 1] == v.p[0])
    v.p++, v.n -= 2;                                   /* quoted value */
  size_t n = v.n < size - 1 ? v.n : size - 1;
  memmove(ret, v.p, n);
  ret[n] = 0;
  free(text);
  return (unsigned)n;
}

/* key NULL deletes the section, value NULL deletes the key; file and section are created. */
int WritePrivateProfileString(const char *sect, const char *key, const char *value, const char *file)
{
  if (!sect || !file) return 0;
  char *text = slurp(file);
  const char *t = text ? text : "";
  size_t s0, s1, k0, k1, last, a, b;
  span v;
  int has = ini_find(t, sect, key, &s0, &s1, &k0, &k1, &v, &last);
  char *ins = NULL;
  if (!key) {                                          /* delete section */
    a = has ? s0 : 0, b = has ? s1 : 0;
  } else if (!value) {                                 /* delete key */
    a = k0 != (size_t)-1 ? k0 : 0, b = k0 != (size_t)-1 ? k1 : 0;
  } else if (k0 != (size_t)-1) {                       /* replace key */
    a = k0, b = k1, asprintf(&ins, "%s=%s\r\n", key, value);
  } else if (has) {                                    /* add after the section's last entry */
    a = b = last, asprintf(&ins, "%s=%s\r\n", key, value);
  } else {                                             /* new section at the end */
    a = b = strlen(t), asprintf(&ins, "[%s]\r\n%s=%s\r\n", sect, key, value);
  }
  int ok = 1;
  if (a != b || ins) {
    char pb[PMAX];
    FILE *f = fopen(ini_path(file, pb), "wb");
    ok = f && fwrite(t, 1, a, f) == a && (!ins || fputs(ins, f) >= 0)
         && fwrite(t + b, 1, strlen(t + b), f) == strlen(t + b);
    if (f && fclose(f)) ok = 0;
  }
  free(ins);
  free(text);
  return ok;
}

/* ------------------------------------------------------------------ drives */
/* the machine folder, read on every call like libwinpath does */
static const char *root(void) { const char *r = getenv("WINHOST_ROOT"); return r && *r ? r : "/nonexistent"; }

static void machine_ini(const char *sect, const char *key, char *out, unsigned n)
{
  char f[PMAX];
  snprintf(f, sizeof f, "%s/machine.ini", root());
  GetPrivateProfileString(sect, key, "", out, n, f);
}

unsigned GetLogicalDrives(void)
{
  unsigned mask = 0;
  DIR *d = opendir(root());
  struct dirent *e;
  struct stat st;
  char p[PMAX];
  while (d && (e = readdir(d)))
    if (isalpha((unsigned char)e->d_name[0]) && !e->d_name[1]) {
      snprintf(p, sizeof p, "%s/%s", root(), e->d_name);
      if (stat(p, &st) == 0 && S_ISDIR(st.st_mode)) mask |= 1u << (toupper((unsigned char)e->d_name[0]) - 'A');
    }
  if (d) closedir(d);
  return mask;
}

/* "X:..." -> "$WINHOST_ROOT/X" */
static int letter_path(const char *dev, char *out)
{
  if (!dev || !isalpha((unsigned char)dev[0]) || dev[1] != ':') return 0;
  snprintf(out, PMAX, "%s/%c", root(), toupper((unsigned char)dev[0]));
  return 1;
}

/* flags 1 (DDD_RAW_TARGET_PATH): link the letter to \Device\HarddiskN\PartitionM;
 * flags with 2 (DDD_REMOVE_DEFINITION): remove it, with 4 (DDD_EXACT_MATCH_ON_REMOVE) only if
 * it points to that partition. */
int DefineDosDevice(unsigned flags, const char *dev, const char *target)
{
  char link[PMAX], rel[64], cur[PMAX], part[PMAX];
  const char *h = target ? strcasestr(target, "\\Harddisk") : NULL, *p = target ? strcasestr(target, "\\Partition") : NULL;
  if (!(flags & 1) || !letter_path(dev, link) || !h || !p) return 0;
  snprintf(rel, sizeof rel, "Harddisk%d/Partition%d", atoi(h + 9), atoi(p + 10));
  struct stat st;
  if (flags & 2) {
    ssize_t n = readlink(link, cur, sizeof cur - 1);
    if (n < 0) return 0;
    cur[n] = 0;
    if ((flags & 4) && strcmp(cur, rel)) return 0;
    return unlink(link) == 0;
  }
  snprintf(part, sizeof part, "%s/%s", root(), rel);
  if (lstat(link, &st) == 0 || stat(part, &st) || !S_ISDIR(st.st_mode)) return 0;
  return symlink(rel, link) == 0;
}

static __thread unsigned long long g_used;
static int add_size(const char *p, const struct stat *st, int type, struct FTW *f)
{
  (void)p; (void)f;
  if (type == FTW_F && S_ISREG(st->st_mode)) g_used += (unsigned long long)st->st_size;
  return 0;
}

int GetDiskFreeSpaceEx(const char *dir, uint64_t *avail, uint64_t *total, uint64_t *totalfree)
{
  char link[PMAX], target[PMAX], sect[PMAX], folder[2 * PMAX], v[64], disc[16];
  if (!letter_path(dir, link)) return 0;
  ssize_t n = readlink(link, target, sizeof target - 1);
  if (n <= 0) return 0;
  target[n] = 0;
  for (char *c = strcpy(sect, target); *c; c++) if (*c == '/') *c = '\\';
  machine_ini(sect, "SizeMB", v, sizeof v);
  disc[0] = 0;
  if (!*v) {                                           /* optical drive: the disc in it */
    machine_ini(sect, "Disc", disc, sizeof disc);
    if (!strcasecmp(disc, "None")) return 0;
    machine_ini(sect, "CapacityMB", v, sizeof v);
  }
  if (!*v) return 0;
  uint64_t size = strtoull(v, NULL, 10) << 20, freeb;
  snprintf(folder, sizeof folder, "%s/%s", root(), target);
  g_used = 0;
  if (nftw(folder, add_size, 16, FTW_PHYS) != 0) return 0;
  freeb = !strcasecmp(disc, "Written") || g_used >= size ? 0 : size - g_used;
  if (avail) *avail = freeb;
  if (total) *total = size;
  if (totalfree) *totalfree = freeb;
  return 1;
}

/* ------------------------------------------------------------------ timing and power */
int QueryPerformanceFrequency(int64_t *freq)
{
  *freq = 10000000;                                    /* 100 ns ticks, as Stopwatch under Mono */
  return 1;
}

typedef struct {
  uint8_t ACLineStatus, BatteryFlag, BatteryLifePercent, SystemStatusFlag;
  uint32_t BatteryLifeTime, BatteryFullLifeTime;
} SYSTEM_POWER_STATUS;

int GetSystemPowerStatus(SYSTEM_POWER_STATUS *ps)
{
  char v[16];
  machine_ini("System", "ACLineStatus", v, sizeof v);
  ps->ACLineStatus = *v ? (uint8_t)atoi(v) : 255;      /* 255 = unknown */
  ps->BatteryFlag = ps->BatteryLifePercent = 255;
  ps->SystemStatusFlag = 0;
  ps->BatteryLifeTime = ps->BatteryFullLifeTime = 0xFFFFFFFFu;
  return 1;
}

/* The thread's state is kept while ES_CONTINUOUS is given; the previous one is returned. */
unsigned SetThreadExecutionState(unsigned flags)
{
  static __thread unsigned state = 0x80000000u;        /* ES_CONTINUOUS */
  unsigned prev = state;
  if (flags & 0x80000000u) state = flags;
  return prev;
}
