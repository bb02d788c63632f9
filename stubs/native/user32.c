/*
 * Stands in for user32.dll (bin/libuser32.so): the window-message calls the suite's
 * WinForms programs make, for Mono WinForms (X11 driver) processes sharing one X display.
 *
 *  FindWindow(NULL,title)  scan top-level X windows for _NET_WM_NAME/WM_NAME == title,
 *                          return the Mono "hwnd" (= SWF client window, child of the toplevel)
 *  PostMessage             XSendEvent of the ClientMessage Mono's own PostMessage builds
 *                          (_SWF_PostMessageAtom, l[0..3] = hwnd,msg,wParam,lParam); the target's
 *                          SWF message loop turns it into a MSG and dispatches it to WndProc.
 *  SendMessage             owner pid of the window via X-Resource (XResQueryClientIds); request
 *                          over an abstract unix socket to a listener thread inside that process
 *                          (started by this library's constructor, so LD_PRELOAD it), which runs
 *                          Control.FromHandle(h).Invoke(NativeWindow.WndProc, h,msg,wp,lp) through
 *                          the Mono embedding API: the WndProc runs on the window's UI thread and
 *                          m.Result comes back.
 *                          WM_COPYDATA payload is copied across; the receiver gets a COPYDATASTRUCT
 *                          that reads right both as {int,int,IntPtr} (COPYDATASTRUCT_WIN32) and as
 *                          the native {IntPtr,int,IntPtr}, as Windows converts between 32/64-bit.
 *                          Windows created in another AppDomain (a test runner's) are found too.
 *  ShowWindow / SetForegroundWindow: plain X11 map/unmap/iconify/raise/activate of the toplevel.
 *  SystemParametersInfo: accepted (the screen saver setting has no X11 counterpart here).
 *
 * Mono's API is looked up with dlsym() in the running mono executable; never link libmono.
 */
#define _GNU_SOURCE
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <stdint.h>
#include <stddef.h>
#include <errno.h>
#include <unistd.h>
#include <dlfcn.h>
#include <pthread.h>
#include <sys/mman.h>
#include <sys/socket.h>
#include <sys/un.h>
#include <sys/time.h>
#include <X11/Xlib.h>
#include <X11/Xutil.h>
#include <X11/extensions/XRes.h>
#include <mono/jit/jit.h>
#include <mono/metadata/appdomain.h>
#include <mono/metadata/assembly.h>
#include <mono/metadata/class.h>
#include <mono/metadata/debug-helpers.h>
#include <mono/metadata/object.h>
#include <mono/metadata/threads.h>

#define EXPORT __attribute__((visibility("default")))
#define WM_COPYDATA 0x4A
typedef struct { intptr_t dwData; int32_t cbData; void *lpData; } COPYDATASTRUCT;

/* ------------------------------------------------------------------ Mono API */
#define MONO_FUNCS(X) X(mono_get_root_domain) X(mono_thread_attach) X(mono_thread_detach) \
  X(mono_image_loaded) X(mono_class_from_name) X(mono_class_get_method_from_name) \
  X(mono_method_desc_new) X(mono_method_desc_search_in_class) X(mono_get_corlib) \
  X(mono_get_object_class) X(mono_get_intptr_class) X(mono_class_get_type) X(mono_type_get_object) \
  X(mono_method_get_object) X(mono_runtime_invoke) X(mono_value_box) X(mono_array_new) \
  X(mono_array_addr_with_size) X(mono_gc_wbarrier_set_arrayref) X(mono_object_unbox) \
  X(mono_gchandle_new) X(mono_gchandle_get_target) X(mono_object_to_string) \
  X(mono_string_to_utf8) X(mono_free) X(mono_domain_get) X(mono_domain_set) X(mono_domain_foreach)
#define DECL(f) static __typeof__(f) *p_##f;
MONO_FUNCS(DECL)

static pthread_mutex_t mono_mu = PTHREAD_MUTEX_INITIALIZER;
static int mono_state;                    /* 0 = not yet, 1 = ready, -1 = failed */
static MonoDomain *dom;                   /* root domain */
static MonoClass *k_msg, *k_nw, *k_wp;
static MonoMethod *m_fromhandle, *m_invoke, *m_wp, *m_cd;
/* GC handles of the XplatUIDriver.WndProc delegate -> NativeWindow.WndProc, one per AppDomain
 * (a test runner keeps its tests, and so their windows, in an AppDomain of its own) */
static struct { MonoDomain *d; uint32_t h; } wndproc[8];

static void report_exc(const char *what, MonoObject *exc)
{
  MonoObject *e2 = NULL;
  MonoString *s = p_mono_object_to_string(exc, &e2);
  char *u = s && !e2 ? p_mono_string_to_utf8(s) : NULL;
  fprintf(stderr, "user32shim: %s threw %s\n", what, u ? u : "?");
  if (u) p_mono_free(u);
}

static int mono_ready(void)               /* caller's thread must be attached */
{
  if (!p_mono_runtime_invoke) return 0;           /* not a mono process */
  pthread_mutex_lock(&mono_mu);
  if (mono_state == 0) {
    mono_state = -1;
    if (!dom) dom = p_mono_get_root_domain();
    MonoImage *swf = p_mono_image_loaded("System.Windows.Forms");
    if (swf) {
      MonoClass *k_ctl = p_mono_class_from_name(swf, "System.Windows.Forms", "Control");
      MonoClass *k_del = p_mono_class_from_name(p_mono_get_corlib(), "System", "Delegate");
      k_nw = p_mono_class_from_name(swf, "System.Windows.Forms", "NativeWindow");
      k_wp = p_mono_class_from_name(swf, "System.Windows.Forms", "XplatUIDriver/WndProc");
      k_msg = p_mono_class_from_name(swf, "System.Windows.Forms", "Msg");
      m_wp = k_nw ? p_mono_class_get_method_from_name(k_nw, "WndProc", 4) : NULL;
      m_cd = p_mono_method_desc_search_in_class(
          p_mono_method_desc_new("System.Delegate:CreateDelegate(System.Type,System.Reflection.MethodInfo)", 1), k_del);
      m_fromhandle = k_ctl ? p_mono_class_get_method_from_name(k_ctl, "FromHandle", 1) : NULL;
      m_invoke = k_ctl ? p_mono_class_get_method_from_name(k_ctl, "Invoke", 2) : NULL;
      if (k_wp && k_msg && m_wp && m_cd && m_fromhandle && m_invoke) mono_state = 1;
    }
    if (mono_state != 1) fprintf(stderr, "user32shim: System.Windows.Forms internals not found\n");
  }
  pthread_mutex_unlock(&mono_mu);
  return mono_state == 1;
}

static MonoObject *wndproc_delegate(MonoDomain *d)   /* d is the thread's current domain */
{
  MonoObject *del = NULL, *exc = NULL;
  int i = 0;
  pthread_mutex_lock(&mono_mu);
  while (i < 8 && wndproc[i].d && wndproc[i].d != d) i++;
  if (i < 8 && wndproc[i].d == d) del = p_mono_gchandle_get_target(wndproc[i].h);
  else {
    void *a[2] = { p_mono_type_get_object(d, p_mono_class_get_type(k_wp)), p_mono_method_get_object(d, m_wp, k_nw) };
    del = p_mono_runtime_invoke(m_cd, NULL, a, &exc);
    if (exc) report_exc("Delegate.CreateDelegate", exc), del = NULL;
    else if (del && i < 8) wndproc[i].d = d, wndproc[i].h = p_mono_gchandle_new(del, 0);
  }
  pthread_mutex_unlock(&mono_mu);
  return del;
}

struct domains { MonoDomain *d[16]; int n; };
static void add_domain(MonoDomain *d, void *u)
{
  struct domains *ds = u;
  if (ds->n < 16) ds->d[ds->n++] = d;
}

/* Run hwnd's WndProc on the thread that owns it (Control.Invoke) and return m.Result. */
static intptr_t dispatch_local(int hwnd, int msg, intptr_t wparam, intptr_t lparam)
{
  if (!mono_ready()) return 0;
  MonoDomain *cur = p_mono_domain_get(), *d = cur;
  MonoObject *exc = NULL, *ctl = NULL, *del = NULL, *res = NULL;
  intptr_t h = hwnd, r = 0;
  void *a1[1] = { &h };
  for (int i = 0; i < 100 && !ctl; i++) {         /* window may exist a moment before the Control */
    struct domains ds = { .n = 0 };                 /* has registered its handle: wait up to 1 s */
    if (i) usleep(10000);
    p_mono_domain_foreach(add_domain, &ds);
    for (int k = -1; k < ds.n && !ctl; k++) {       /* the caller's domain first, then the others */
      if (k >= 0 && ds.d[k] == cur) continue;
      p_mono_domain_set(d = k < 0 ? cur : ds.d[k], 0);
      exc = NULL;
      ctl = p_mono_runtime_invoke(m_fromhandle, NULL, a1, &exc);
      if (exc) ctl = NULL;
    }
  }
  if (ctl && (del = wndproc_delegate(d))) {       /* not a Control of this process otherwise */
    int32_t m32 = msg;
    MonoObject *box[4] = { p_mono_value_box(d, p_mono_get_intptr_class(), &h),
                           p_mono_value_box(d, k_msg, &m32),
                           p_mono_value_box(d, p_mono_get_intptr_class(), &wparam),
                           p_mono_value_box(d, p_mono_get_intptr_class(), &lparam) };
    MonoArray *args = p_mono_array_new(d, p_mono_get_object_class(), 4);
    for (int i = 0; i < 4; i++)
      p_mono_gc_wbarrier_set_arrayref(args, p_mono_array_addr_with_size(args, sizeof(void *), i), box[i]);
    void *a2[2] = { del, args };
    exc = NULL;
    res = p_mono_runtime_invoke(m_invoke, ctl, a2, &exc);
    if (exc) report_exc("Control.Invoke", exc);
    else if (res) r = *(intptr_t *)p_mono_object_unbox(res);
  }
  p_mono_domain_set(cur, 0);
  return r;
}

/* ------------------------------------------------------------------ X11 */
static pthread_mutex_t x_mu = PTHREAD_MUTEX_INITIALIZER;
static Display *dpy;
static Atom a_post, a_netname, a_utf8, a_active;
static int x_err;
static XErrorHandler prev_handler;

static int on_xerror(Display *d, XErrorEvent *e)
{
  if (d == dpy) { x_err = e->error_code; return 0; }
  return prev_handler ? prev_handler(d, e) : 0;
}

static Display *X(void)                   /* call with x_mu held */
{
  if (!dpy) {
    XInitThreads();
    if (!(dpy = XOpenDisplay(NULL))) return NULL;
    a_post = XInternAtom(dpy, "_SWF_PostMessageAtom", False);
    a_netname = XInternAtom(dpy, "_NET_WM_NAME", False);
    a_utf8 = XInternAtom(dpy, "UTF8_STRING", False);
    a_active = XInternAtom(dpy, "_NET_ACTIVE_WINDOW", False);
  }
  XErrorHandler h = XSetErrorHandler(on_xerror);  /* chain: Mono may have installed its own since */
  if (h != on_xerror) prev_handler = h;
  x_err = 0;
  return dpy;
}

static int title_is(Display *d, Window w, const char *title)
{
  Atom type; int fmt; unsigned long n, after; unsigned char *p = NULL; char *name = NULL; int eq = 0;
  if (XGetWindowProperty(d, w, a_netname, 0, 4096, False, a_utf8, &type, &fmt, &n, &after, &p) == Success
      && p && type == a_utf8)
    eq = strlen(title) == n && !memcmp(p, title, n);
  else if (XFetchName(d, w, &name) && name)
    eq = !strcmp(name, title);
  if (p) XFree(p);
  if (name) XFree(name);
  return eq;
}

static Window first_child(Display *d, Window w)
{
  Window root, parent, *kids = NULL, c = 0; unsigned n = 0;
  if (XQueryTree(d, w, &root, &parent, &kids, &n) && n) c = kids[0];
  if (kids) XFree(kids);
  return c;
}

static Window toplevel(Display *d, Window w)  /* SWF: hwnd = client window, its parent = toplevel */
{
  Window root, parent = 0, *kids = NULL; unsigned n;
  if (!XQueryTree(d, w, &root, &parent, &kids, &n)) return 0;
  if (kids) XFree(kids);
  return parent && parent != root ? parent : w;
}

static Window find_title(Display *d, Window w, const char *title, int depth)
{
  Window root, parent, *kids = NULL, hit = 0; unsigned n = 0;
  if (!XQueryTree(d, w, &root, &parent, &kids, &n)) return 0;
  for (int i = (int)n - 1; i >= 0 && !hit; i--)            /* topmost first, like Windows */
    if (title_is(d, kids[i], title)) hit = kids[i];
  for (int i = (int)n - 1; i >= 0 && !hit && depth > 0; i--)  /* inside WM frames */
    hit = find_title(d, kids[i], title, depth - 1);
  if (kids) XFree(kids);
  return hit;
}

EXPORT intptr_t FindWindow(const char *cls, const char *title)
{
  (void)cls;                                 /* class names are not modelled; callers pass NULL */
  intptr_t r = 0;
  if (!title) return 0;
  pthread_mutex_lock(&x_mu);
  Display *d = X();
  if (d) {
    Window w = find_title(d, DefaultRootWindow(d), title, 2);
    Window c = w ? first_child(d, w) : 0;
    XSync(d, False);
    if (!x_err) r = (intptr_t)(c ? c : w);
  }
  pthread_mutex_unlock(&x_mu);
  return r;
}

/* lParam is 'int' on the C# side: on arm64/x86-64 the upper half of that register is garbage */
EXPORT int PostMessage(int hwnd, int msg, int wparam, int lparam)
{
  int ok = 0;
  pthread_mutex_lock(&x_mu);
  Display *d = X();
  if (d && hwnd) {
    XEvent ev; memset(&ev, 0, sizeof ev);
    ev.xclient.type = ClientMessage;
    ev.xclient.window = (Window)hwnd;
    ev.xclient.message_type = a_post;
    ev.xclient.format = 32;
    ev.xclient.data.l[0] = hwnd; ev.xclient.data.l[1] = msg;
    ev.xclient.data.l[2] = wparam; ev.xclient.data.l[3] = lparam;
    XSendEvent(d, (Window)hwnd, False, NoEventMask, &ev);  /* empty mask: goes to the window's creator */
    XSync(d, False);                                      /* to learn about BadWindow */
    ok = !x_err;
  }
  pthread_mutex_unlock(&x_mu);
  return ok;
}

static pid_t window_pid(int hwnd)
{
  pid_t pid = -1;
  pthread_mutex_lock(&x_mu);
  Display *d = X();
  XResClientIdSpec spec = { (XID)hwnd, XRES_CLIENT_ID_PID_MASK };
  long n = 0; XResClientIdValue *v = NULL;
  if (d && XResQueryClientIds(d, 1, &spec, &n, &v) == Success) {
    for (long i = 0; i < n && pid == -1; i++) pid = XResGetClientPid(&v[i]);
    XResClientIdsDestroy(n, v);
  }
  pthread_mutex_unlock(&x_mu);
  return pid;
}

EXPORT int ShowWindow(int hwnd, int cmd)
{
  int was = 0;
  pthread_mutex_lock(&x_mu);
  Display *d = X();
  Window top = d ? toplevel(d, hwnd) : 0;
  XWindowAttributes wa;
  if (top && XGetWindowAttributes(d, top, &wa)) {
    was = wa.map_state == IsViewable;
    if (cmd == 0) XUnmapWindow(d, top);                                   /* SW_HIDE */
    else if (cmd == 2 || cmd == 6 || cmd == 7) XIconifyWindow(d, top, DefaultScreen(d));
    else { XMapWindow(d, hwnd); XMapRaised(d, top); }
    XSync(d, False);
  }
  pthread_mutex_unlock(&x_mu);
  return was;
}

EXPORT int SetForegroundWindow(int hwnd)
{
  int ok = 0;
  pthread_mutex_lock(&x_mu);
  Display *d = X();
  Window top = d ? toplevel(d, hwnd) : 0;
  XWindowAttributes wa;
  if (top && XGetWindowAttributes(d, top, &wa)) {
    XEvent ev; memset(&ev, 0, sizeof ev);                 /* EWMH request, honoured by a WM */
    ev.xclient.type = ClientMessage; ev.xclient.window = top;
    ev.xclient.message_type = a_active; ev.xclient.format = 32; ev.xclient.data.l[0] = 1;
    XSendEvent(d, DefaultRootWindow(d), False, SubstructureRedirectMask | SubstructureNotifyMask, &ev);
    XRaiseWindow(d, top);                                 /* no WM (bare Xvfb): do it ourselves */
    if (wa.map_state == IsViewable) XSetInputFocus(d, top, RevertToParent, CurrentTime);
    XSync(d, False);
    ok = !x_err;
  }
  pthread_mutex_unlock(&x_mu);
  return ok;
}

/* SPI_SETSCREENSAVEACTIVE and the like: accepted */
EXPORT int SystemParametersInfo(unsigned action, unsigned uparam, void *pv, unsigned winini)
{
  (void)action; (void)uparam; (void)pv; (void)winini;
  return 1;
}

/* ------------------------------------------------------------------ cross-process SendMessage */
struct req { int32_t hwnd, msg; int64_t wparam, lparam, dwData; int32_t cbData, pad; };

static socklen_t sock_addr(struct sockaddr_un *sa, pid_t pid)    /* abstract namespace */
{
  memset(sa, 0, sizeof *sa);
  sa->sun_family = AF_UNIX;
  int n = snprintf(sa->sun_path + 1, sizeof sa->sun_path - 1, "user32shim.%d", (int)pid);
  return offsetof(struct sockaddr_un, sun_path) + 1 + n;
}

static int xfer(int fd, void *buf, size_t len, int out)
{
  char *p = buf;
  while (len) {
    ssize_t k = out ? send(fd, p, len, MSG_NOSIGNAL) : recv(fd, p, len, 0);
    if (k < 0 && errno == EINTR) continue;
    if (k <= 0) return -1;
    p += k; len -= k;
  }
  return 0;
}

EXPORT intptr_t SendMessage(int hwnd, int msg, int wparam, intptr_t lparam)
{
  if (msg != WM_COPYDATA) lparam = (int)lparam;   /* the 'int lParam' overload: drop upper garbage */
  pid_t pid = window_pid(hwnd);
  if (pid <= 0) return 0;
  if (pid == getpid()) return dispatch_local(hwnd, msg, wparam, lparam);

  struct req r = { hwnd, msg, wparam, lparam, 0, 0, 0 };
  const char *data = NULL;
  if (msg == WM_COPYDATA && lparam) {             /* dwData is 0 or small in every caller, so a */
    const char *p = (const char *)lparam;         /* nonzero second int means {int,int,IntPtr} */
    int32_t d32, c32; memcpy(&d32, p, 4); memcpy(&c32, p + 4, 4);
    if (c32) { r.dwData = d32; r.cbData = c32; memcpy(&data, p + 8, sizeof data); }
    else { const COPYDATASTRUCT *cds = (const COPYDATASTRUCT *)p;
           r.dwData = cds->dwData; r.cbData = cds->cbData; data = cds->lpData; }
  }
  struct sockaddr_un sa; socklen_t sl = sock_addr(&sa, pid);
  int64_t result = 0;
  int fd = socket(AF_UNIX, SOCK_STREAM | SOCK_CLOEXEC, 0);
  if (fd < 0) return 0;
  const char *tmo = getenv("USER32SHIM_SEND_TIMEOUT_MS");  /* optional: behave like SendMessageTimeout */
  if (tmo && atoi(tmo) > 0) {
    struct timeval tv = { atoi(tmo) / 1000, (atoi(tmo) % 1000) * 1000 };
    setsockopt(fd, SOL_SOCKET, SO_RCVTIMEO, &tv, sizeof tv);
  }
  if (connect(fd, (struct sockaddr *)&sa, sl) == 0 && xfer(fd, &r, sizeof r, 1) == 0
      && (!r.cbData || xfer(fd, (void *)data, r.cbData, 1) == 0))
  {
    if (xfer(fd, &result, sizeof result, 0))       /* blocks until the target's WndProc returned */
      fprintf(stderr, "user32shim: SendMessage(0x%x,%d) got no reply (timeout or target died)\n", hwnd, msg);
  }
  else
    fprintf(stderr, "user32shim: no listener in pid %d (was it started with LD_PRELOAD?)\n", (int)pid);
  close(fd);
  return (intptr_t)result;
}

/* Payload at an address whose low 32 bits equal cbData: then offset 8 of the struct holds cbData
 * for the native layout and the low half of lpData for the {int,int,IntPtr} one alike. */
static void *payload_at(int32_t cb, size_t *len)
{
  long pg = sysconf(_SC_PAGESIZE);
  *len = ((size_t)cb * 2 + pg) / pg * pg;
  for (uintptr_t k = 16; k < 120; k++) {
    void *want = (void *)(k << 32), *m = mmap(want, *len, PROT_READ | PROT_WRITE,
                                              MAP_PRIVATE | MAP_ANONYMOUS | MAP_FIXED_NOREPLACE, -1, 0);
    if (m == want) return (char *)m + cb;
    if (m != MAP_FAILED) munmap(m, *len);
  }
  return NULL;
}

static void *serve(void *arg)                      /* one thread per incoming SendMessage */
{
  int fd = (int)(intptr_t)arg;
  struct req r; int64_t result = 0;
  struct ucred cr; socklen_t cl = sizeof cr;
  if (getsockopt(fd, SOL_SOCKET, SO_PEERCRED, &cr, &cl) == 0 && cr.uid == getuid()
      && xfer(fd, &r, sizeof r, 0) == 0 && r.cbData >= 0) {
    int32_t cds[6] __attribute__((aligned(8))) = { 0 };  /* dwData, cbData, lpData, lpData */
    char *data = NULL; size_t len = 0;
    intptr_t lparam = r.lparam;
    if (r.msg == WM_COPYDATA && r.lparam) {       /* rebuild the struct + payload in our memory */
      if (!(data = payload_at(r.cbData, &len))) goto out;
      cds[0] = (int32_t)r.dwData; cds[1] = r.cbData;
      memcpy(cds + 2, &data, sizeof data); memcpy(cds + 4, &data, sizeof data);
      if (r.cbData && xfer(fd, data, r.cbData, 0)) goto out;
      lparam = (intptr_t)cds;
    }
    MonoThread *t = p_mono_thread_attach(dom);
    result = dispatch_local(r.hwnd, r.msg, r.wparam, lparam);
    p_mono_thread_detach(t);
    xfer(fd, &result, sizeof result, 1);
  out:
    if (data) munmap(data - r.cbData, len);
  }
  close(fd);
  return NULL;
}

static void *listen_loop(void *arg)
{
  int lfd = (int)(intptr_t)arg;
  for (;;) {
    int c = accept4(lfd, NULL, NULL, SOCK_CLOEXEC);
    if (c < 0) { if (errno == EINTR || errno == ECONNABORTED) continue; break; }
    if (!dom && !(dom = p_mono_get_root_domain())) { close(c); continue; }
    pthread_t t;
    if (pthread_create(&t, NULL, serve, (void *)(intptr_t)c) == 0) pthread_detach(t); else close(c);
  }
  return NULL;
}

__attribute__((constructor)) static void user32shim_init(void)
{
#define RES(f) if (!(p_##f = (__typeof__(f) *)dlsym(RTLD_DEFAULT, #f))) return;
  MONO_FUNCS(RES)                                 /* not inside mono: stay passive */
  dom = p_mono_get_root_domain();                 /* NULL when LD_PRELOADed (runtime not up yet) */
  struct sockaddr_un sa; socklen_t sl = sock_addr(&sa, getpid());
  int fd = socket(AF_UNIX, SOCK_STREAM | SOCK_CLOEXEC, 0);
  pthread_t t;
  if (fd >= 0 && bind(fd, (struct sockaddr *)&sa, sl) == 0 && listen(fd, 64) == 0
      && pthread_create(&t, NULL, listen_loop, (void *)(intptr_t)fd) == 0)
    pthread_detach(t);
  else if (fd >= 0)
    close(fd);
}
