/*
 * Stands in for shell32.dll (bin/libshell32.so): ShellExecute starts a program. The file and
 * folder are Windows paths, mapped by the LD_PRELOADed libwinpath.so (the child inherits the
 * environment). A .exe that is a .NET assembly runs with mono, a "#!" script with its
 * interpreter (Windows starts a program whatever its mode bits); anything else is executed.
 * Parameters are split like a Windows command line (blanks, double quotes).
 * Returns a value above 32 on success, else a Windows error code (2 file not found,
 * 3 path not found, 5 access denied, 31 no association).
 */
#define _GNU_SOURCE
#include <errno.h>
#include <fcntl.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <unistd.h>
#include <sys/wait.h>

/* PE file with a CLI header (data directory 14)? */
static int is_dotnet(const char *file)
{
  unsigned char b[4096];
  FILE *f = fopen(file, "rb");
  size_t n = f ? fread(b, 1, sizeof b, f) : 0;
  if (f) fclose(f);
  if (n < 0x40 || b[0] != 'M' || b[1] != 'Z') return 0;
  uint32_t pe = b[0x3c] | b[0x3d] << 8 | b[0x3e] << 16 | (uint32_t)b[0x3f] << 24, opt = pe + 24;
  if (opt + 2 > n || memcmp(b + pe, "PE\0\0", 4)) return 0;
  uint32_t dir = opt + ((b[opt] | b[opt + 1] << 8) == 0x20b ? 112 : 96) + 14 * 8;
  return dir + 4 <= n && (b[dir] | b[dir + 1] | b[dir + 2] | b[dir + 3]);
}

/* The interpreter named by a "#!" first line, else NULL. */
static char *interpreter(const char *file, char *line, int n)
{
  char *save, *r = NULL;
  FILE *f = fopen(file, "rb");
  if (f && fgets(line, n, f) && !strncmp(line, "#!", 2)) r = strtok_r(line + 2, " \t\r\n", &save);
  if (f) fclose(f);
  return r;
}

intptr_t ShellExecute(intptr_t hwnd, const char *verb, const char *file, const char *params,
                      const char *dir, int show)
{
  (void)hwnd; (void)verb; (void)show;
  if (!file || !*file) return 2;
  char *argv[66], *p = strdup(params ? params : ""), line[256], *interp;
  int argc = 0;
  if (is_dotnet(file)) argv[argc++] = "mono";
  else if ((interp = interpreter(file, line, sizeof line))) argv[argc++] = interp;
  argv[argc++] = (char *)file;
  for (char *s = p, *d; *s && argc < 65;) {          /* split in place */
    while (*s == ' ' || *s == '\t') s++;
    if (!*s) break;
    argv[argc++] = d = s;
    for (int q = 0; *s && (q || (*s != ' ' && *s != '\t')); s++)
      if (*s == '"') q = !q; else *d++ = *s;
    if (*s) s++;
    *d = 0;
  }
  argv[argc] = NULL;

  int fds[2], err = 0;
  if (pipe2(fds, O_CLOEXEC)) { free(p); return 31; }
  pid_t pid = fork();
  if (pid == 0) {                                     /* child: start the program detached */
    if (fork() == 0) {
      if (dir && *dir && chdir(dir)) err = -ENOTDIR;
      else execvp(argv[0], argv), err = errno;
      if (write(fds[1], &err, sizeof err)) {}
    }
    _exit(0);
  }
  close(fds[1]);
  if (pid < 0 || read(fds[0], &err, sizeof err) != sizeof err) err = pid < 0 ? EAGAIN : 0;
  close(fds[0]);
  if (pid > 0) waitpid(pid, NULL, 0);
  free(p);
  return !err ? 42 : err == ENOENT ? 2 : err == -ENOTDIR ? 3 : err == EACCES ? 5 : 31;
}
