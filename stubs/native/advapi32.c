/*
 * Stands in for advapi32.dll (bin/libadvapi32.so): the SID and token calls of the
 * administrator check (BaseFunction.IsAdmin). SIDs and TOKEN_GROUPS have the Windows memory
 * layout (64-bit pointers), so the callers' own marshalling reads them. The token handle is
 * what Mono gives as WindowsIdentity.Token: the user id. Its groups are Everyone and Users, and
 * Administrators (S-1-5-32-544) when the user is root or a member of sudo, admin or wheel.
 */
#define _GNU_SOURCE
#include <grp.h>
#include <pwd.h>
#include <stddef.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

typedef struct { uint8_t Revision, SubAuthorityCount, Authority[6]; uint32_t SubAuthority[]; } SID;
typedef struct { void *Sid; uint32_t Attributes; } SID_AND_ATTRIBUTES;
typedef struct { uint32_t GroupCount; SID_AND_ATTRIBUTES Groups[]; } TOKEN_GROUPS;

static size_t sid_len(const SID *s) { return 8 + 4 * (size_t)s->SubAuthorityCount; }

int AllocateAndInitializeSid(const uint8_t auth[6], uint8_t count, uint32_t s0, uint32_t s1,
                             uint32_t s2, uint32_t s3, uint32_t s4, uint32_t s5, uint32_t s6,
                             uint32_t s7, SID **out)
{
  uint32_t sub[8] = { s0, s1, s2, s3, s4, s5, s6, s7 };
  if (!auth || !out || count > 8) return 0;
  SID *s = calloc(1, 8 + 4 * 8);
  s->Revision = 1;
  s->SubAuthorityCount = count;
  memcpy(s->Authority, auth, 6);
  memcpy(s->SubAuthority, sub, 4 * count);
  *out = s;
  return 1;
}

int IsValidSid(const SID *s) { return s && s->Revision == 1 && s->SubAuthorityCount <= 15; }

int EqualSid(const SID *a, const SID *b)
{
  return IsValidSid(a) && IsValidSid(b) && sid_len(a) == sid_len(b) && !memcmp(a, b, sid_len(a));
}

void *FreeSid(SID *s) { free(s); return NULL; }

static int is_admin(uid_t uid)
{
  struct passwd *pw = getpwuid(uid);
  gid_t g[256];
  int n = 256;
  if (uid == 0) return 1;
  if (!pw || getgrouplist(pw->pw_name, pw->pw_gid, g, &n) < 0) return 0;
  for (int i = 0; i < n; i++) {
    struct group *gr = getgrgid(g[i]);
    if (gr && (!strcmp(gr->gr_name, "sudo") || !strcmp(gr->gr_name, "admin") || !strcmp(gr->gr_name, "wheel")))
      return 1;
  }
  return 0;
}

/* TokenGroups (2) only: the SID_AND_ATTRIBUTES array, then the SIDs it points to. */
int GetTokenInformation(intptr_t token, int cls, void *buf, uint32_t len, uint32_t *ret)
{
  static const uint8_t sids[3][16] = {
    { 1, 1, 0, 0, 0, 0, 0, 1, 0 },                       /* S-1-1-0 Everyone */
    { 1, 2, 0, 0, 0, 0, 0, 5, 32, 0, 0, 0, 0x21, 2 },    /* S-1-5-32-545 Users */
    { 1, 2, 0, 0, 0, 0, 0, 5, 32, 0, 0, 0, 0x20, 2 },    /* S-1-5-32-544 Administrators */
  };
  if (cls != 2 || !ret) return 0;
  uint32_t n = is_admin((uid_t)token) ? 3 : 2;
  size_t head = offsetof(TOKEN_GROUPS, Groups) + n * sizeof(SID_AND_ATTRIBUTES);
  *ret = (uint32_t)(head + n * sizeof sids[0]);
  if (!buf || len < *ret) return 0;                      /* ERROR_INSUFFICIENT_BUFFER */
  TOKEN_GROUPS *tg = buf;
  tg->GroupCount = n;
  for (uint32_t i = 0; i < n; i++) {
    uint8_t *s = (uint8_t *)buf + head + i * sizeof sids[0];
    memcpy(s, sids[i], sizeof sids[0]);
    tg->Groups[i].Sid = s;
    tg->Groups[i].Attributes = 7;                        /* mandatory, enabled by default, enabled */
  }
  return 1;
}
