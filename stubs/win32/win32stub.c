/*
 * Stand-in, for Linux, for the Windows and device DLLs the product imports: kernel32
 * (profile strings, free disk space, file search), user32 (FindWindow, PostMessage,
 * SetForegroundWindow on X11), shell32 (ShellExecute), SysHook.dll, ole32/oleaut32 (no COM
 * here), and the fingerprint reader VMC3KAPI(_64)/VCryptAPI(_64) (a reader with no
 * fingerprint enrolled that never works). Mono maps those DLL names to this library through
 * each assembly's .config.
 */
#define _GNU_SOURCE
#include <ctype.h>
#include <dirent.h>
#include <fnmatch.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>
#include <sys/statvfs.h>
#include <sys/wait.h>
#include <time.h>
#include <unistd.h>
#include <X11/Xlib.h>
#include <X11/Xutil.h>

typedef uint16_t WCHAR;

/* A Windows path as a Linux one: backslashes become slashes, a drive letter is the root, or the
   folder the setting WIN32_DRIVE_<letter> names (WIN32_DRIVE_C=/mnt/c). */
static char *fix_path(const char *path)
{
    char *p = strdup(path ? path : "");
    for (char *c = p; *c; c++)
        if (*c == '\\')
            *c = '/';
    if (isalpha((unsigned char)p[0]) && p[1] == ':') {
        char setting[] = "WIN32_DRIVE_?";
        setting[12] = toupper((unsigned char)p[0]);
        const char *root = getenv(setting);
        char *rest = p[2] == '/' ? p + 3 : p + 2;
        char *q;
        if (asprintf(&q, "%s/%s", root ? root : "", rest) < 0)
            q = strdup("/");
        free(p);
        p = q;
    }
    /* Names match case-insensitively, as on Windows: each part of the path that does not exist
       as written takes the spelling of an entry that differs only in case. */
    for (char *part = p[0] == '/' ? p : NULL, *next; part; part = next) {
        next = strchr(part + 1, '/');
        if (next)
            *next = 0;
        struct stat st;
        if (stat(p, &st) != 0) {
            *part = 0;
            DIR *dir = opendir(part == p ? "/" : p);
            *part = '/';
            struct dirent *e;
            while (dir && (e = readdir(dir)))
                if (strcasecmp(e->d_name, part + 1) == 0 && strlen(e->d_name) == strlen(part + 1)) {
                    memcpy(part + 1, e->d_name, strlen(e->d_name));
                    break;
                }
            if (dir)
                closedir(dir);
        }
        if (next)
            *next = '/';
    }
    return p;
}

/* ---------------------------------------------------------------- kernel32: profile strings */

static char *trim(char *s)
{
    while (isspace((unsigned char)*s))
        s++;
    char *e = s + strlen(s);
    while (e > s && isspace((unsigned char)e[-1]))
        *--e = 0;
    return s;
}

static char **read_lines(const char *file, int *count)
{
    char *path = fix_path(file);
    FILE *f = fopen(path, "r");
    free(path);
    char **lines = NULL;
    *count = 0;
    if (!f)
        return NULL;
    char buf[4096];
    while (fgets(buf, sizeof buf, f)) {
        buf[strcspn(buf, "\r\n")] = 0;
        lines = realloc(lines, sizeof(char *) * (*count + 1));
        lines[(*count)++] = strdup(buf);
    }
    fclose(f);
    return lines;
}

static void free_lines(char **lines, int count)
{
    for (int i = 0; i < count; i++)
        free(lines[i]);
    free(lines);
}

/* The section a line opens ("[name]"), copied into name; 0 when the line opens none. */
static int section_of(const char *line, char *name, size_t size)
{
    char tmp[4096];
    snprintf(tmp, sizeof tmp, "%s", line);
    char *t = trim(tmp);
    size_t n = strlen(t);
    if (n < 2 || t[0] != '[' || t[n - 1] != ']')
        return 0;
    t[n - 1] = 0;
    snprintf(name, size, "%s", trim(t + 1));
    return 1;
}

/* The key of a "key=value" line and a pointer to its value; 0 when the line holds none. */
static int key_of(const char *line, char *key, size_t size, const char **value)
{
    const char *eq = strchr(line, '=');
    if (!eq)
        return 0;
    char tmp[4096];
    snprintf(tmp, sizeof tmp, "%.*s", (int)(eq - line), line);
    snprintf(key, size, "%s", trim(tmp));
    *value = eq + 1;
    return 1;
}

static unsigned copy_out(char *dst, unsigned size, const char *src)
{
    if (!dst || size == 0)
        return 0;
    unsigned n = strlen(src);
    if (n >= size)
        n = size - 1;
    memcpy(dst, src, n);
    dst[n] = 0;
    return n;
}

unsigned GetPrivateProfileString(const char *section, const char *key, const char *def,
                                 char *ret, unsigned size, const char *file)
{
    int count;
    char **lines = read_lines(file, &count);
    char cur[1024] = "", name[1024];
    const char *value;
    int in = 0;
    for (int i = 0; i < count; i++) {
        if (section_of(lines[i], cur, sizeof cur)) {
            in = strcasecmp(cur, section) == 0;
            continue;
        }
        if (in && key_of(lines[i], name, sizeof name, &value) && strcasecmp(name, key) == 0) {
            char tmp[4096];
            snprintf(tmp, sizeof tmp, "%s", value);
            unsigned n = copy_out(ret, size, trim(tmp));
            free_lines(lines, count);
            return n;
        }
    }
    free_lines(lines, count);
    char tmp[4096];
    snprintf(tmp, sizeof tmp, "%s", def ? def : "");
    return copy_out(ret, size, trim(tmp));
}

/* Sets key in section to value; a null value deletes the key, a null key the whole section. */
int WritePrivateProfileString(const char *section, const char *key, const char *value, const char *file)
{
    int count;
    char **lines = read_lines(file, &count);
    char *path = fix_path(file);
    FILE *f = fopen(path, "w");
    free(path);
    if (!f) {
        free_lines(lines, count);
        return 0;
    }
    char cur[1024], name[1024];
    const char *old;
    int in = 0, found_section = 0, done = 0;
    for (int i = 0; i < count; i++) {
        if (section_of(lines[i], cur, sizeof cur)) {
            if (in && !done && key && value) {
                fprintf(f, "%s=%s\n", key, value);
                done = 1;
            }
            in = strcasecmp(cur, section) == 0;
            found_section |= in;
            if (in && !key)
                continue;
        } else if (in) {
            if (!key)
                continue;
            if (key_of(lines[i], name, sizeof name, &old) && strcasecmp(name, key) == 0) {
                if (value && !done)
                    fprintf(f, "%s=%s\n", key, value);
                done = 1;
                continue;
            }
        }
        fprintf(f, "%s\n", lines[i]);
    }
    if (key && value && !done) {
        if (!found_section)
            fprintf(f, "[%s]\n", section);
        fprintf(f, "%s=%s\n", key, value);
    }
    fclose(f);
    free_lines(lines, count);
    return 1;
}

/* UTF-16 <-> UTF-8 for the W forms. */
static char *to_utf8(const WCHAR *w)
{
    if (!w)
        return NULL;
    size_t n = 0;
    while (w[n])
        n++;
    char *s = malloc(n * 3 + 1), *o = s;
    for (size_t i = 0; i < n; i++) {
        uint32_t c = w[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n)
            c = 0x10000 + ((c - 0xD800) << 10) + (w[++i] - 0xDC00);
        if (c < 0x80)
            *o++ = c;
        else if (c < 0x800) {
            *o++ = 0xC0 | (c >> 6);
            *o++ = 0x80 | (c & 0x3F);
        } else if (c < 0x10000) {
            *o++ = 0xE0 | (c >> 12);
            *o++ = 0x80 | ((c >> 6) & 0x3F);
            *o++ = 0x80 | (c & 0x3F);
        } else {
            *o++ = 0xF0 | (c >> 18);
            *o++ = 0x80 | ((c >> 12) & 0x3F);
            *o++ = 0x80 | ((c >> 6) & 0x3F);
            *o++ = 0x80 | (c & 0x3F);
        }
    }
    *o = 0;
    return s;
}

static unsigned to_utf16(WCHAR *dst, unsigned size, const char *s)
{
    unsigned n = 0;
    const unsigned char *p = (const unsigned char *)s;
    while (*p && n + 1 < size) {
        uint32_t c = *p++;
        if (c >= 0xF0) {
            c = ((c & 7) << 18) | ((p[0] & 0x3F) << 12) | ((p[1] & 0x3F) << 6) | (p[2] & 0x3F);
            p += 3;
        } else if (c >= 0xE0) {
            c = ((c & 15) << 12) | ((p[0] & 0x3F) << 6) | (p[1] & 0x3F);
            p += 2;
        } else if (c >= 0xC0) {
            c = ((c & 31) << 6) | (p[0] & 0x3F);
            p += 1;
        }
        if (c >= 0x10000 && n + 2 < size) {
            c -= 0x10000;
            dst[n++] = 0xD800 + (c >> 10);
            dst[n++] = 0xDC00 + (c & 0x3FF);
        } else
            dst[n++] = c;
    }
    if (size)
        dst[n] = 0;
    return n;
}

int GetPrivateProfileStringW(const WCHAR *section, const WCHAR *key, const WCHAR *def,
                             WCHAR *ret, int size, const WCHAR *file)
{
    char *s = to_utf8(section), *k = to_utf8(key), *d = to_utf8(def), *f = to_utf8(file);
    char *buf = malloc(size * 4 + 1);
    GetPrivateProfileString(s, k, d, buf, size * 4 + 1, f);
    int n = to_utf16(ret, size, buf);
    free(s), free(k), free(d), free(f), free(buf);
    return n;
}

int WritePrivateProfileStringW(const WCHAR *section, const WCHAR *key, const WCHAR *value, const WCHAR *file)
{
    char *s = to_utf8(section), *k = to_utf8(key), *v = to_utf8(value), *f = to_utf8(file);
    int r = WritePrivateProfileString(s, k, v, f);
    free(s), free(k), free(v), free(f);
    return r;
}

/* ---------------------------------------------------------------- kernel32: disk and files */

int GetDiskFreeSpaceEx(const char *dir, uint64_t *avail, uint64_t *total, uint64_t *free_bytes)
{
    char *path = fix_path(dir);
    struct statvfs st;
    int ok = statvfs(path[0] ? path : "/", &st) == 0;
    free(path);
    if (!ok)
        return 0;
    if (avail)
        *avail = (uint64_t)st.f_bavail * st.f_frsize;
    if (total)
        *total = (uint64_t)st.f_blocks * st.f_frsize;
    if (free_bytes)
        *free_bytes = (uint64_t)st.f_bfree * st.f_frsize;
    return 1;
}

#pragma pack(push, 4)
typedef struct {
    uint32_t dwFileAttributes;
    uint32_t ftCreationTime[2], ftLastAccessTime[2], ftLastWriteTime[2];
    uint32_t nFileSizeHigh, nFileSizeLow, dwReserved0, dwReserved1;
    char cFileName[260];
    char cAlternateFileName[14];
} WIN32_FIND_DATA;
#pragma pack(pop)

typedef struct {
    DIR *dir;
    char *path;
    char *pattern;
} FIND;

static int find_fill(FIND *find, WIN32_FIND_DATA *data)
{
    struct dirent *e;
    while ((e = readdir(find->dir))) {
        if (fnmatch(find->pattern, e->d_name, FNM_CASEFOLD) != 0)
            continue;
        char full[4096];
        struct stat st;
        snprintf(full, sizeof full, "%s/%s", find->path, e->d_name);
        if (stat(full, &st) != 0)
            continue;
        memset(data, 0, sizeof *data);
        data->dwFileAttributes = S_ISDIR(st.st_mode) ? 0x10 : 0x80;
        data->nFileSizeHigh = S_ISDIR(st.st_mode) ? 0 : (uint32_t)((uint64_t)st.st_size >> 32);
        data->nFileSizeLow = S_ISDIR(st.st_mode) ? 0 : (uint32_t)st.st_size;
        snprintf(data->cFileName, sizeof data->cFileName, "%s", e->d_name);
        return 1;
    }
    return 0;
}

int FindClose(FIND *find)
{
    if (!find)
        return 0;
    closedir(find->dir);
    free(find->path);
    free(find->pattern);
    free(find);
    return 1;
}

void *FindFirstFile(const char *spec, WIN32_FIND_DATA *data)
{
    char *path = fix_path(spec);
    char *slash = strrchr(path, '/');
    FIND *find = calloc(1, sizeof *find);
    if (slash) {
        *slash = 0;
        find->path = strdup(path[0] ? path : "/");
        find->pattern = strdup(slash + 1);
    } else {
        find->path = strdup(".");
        find->pattern = strdup(path);
    }
    free(path);
    if (strcmp(find->pattern, "*.*") == 0)
        find->pattern[1] = 0;
    find->dir = opendir(find->path);
    if (!find->dir || !find_fill(find, data)) {
        if (find->dir)
            FindClose(find);
        else
            free(find->path), free(find->pattern), free(find);
        return (void *)-1;
    }
    return find;
}

int FindNextFile(FIND *find, WIN32_FIND_DATA *data)
{
    return find && find != (void *)-1 && find_fill(find, data);
}

/* ---------------------------------------------------------------- user32 on X11 */

static Display *display(void)
{
    static Display *d;
    if (!d) {
        XInitThreads();
        d = XOpenDisplay(NULL);
    }
    return d;
}

static int has_title(Display *d, Window w, const char *title)
{
    char *name = NULL;
    int match = 0;
    if (XFetchName(d, w, &name) && name) {
        match = strcmp(name, title) == 0;
        XFree(name);
    }
    return match;
}

/* The window titled title below w; Mono's handle for it is the client window it holds. */
static Window find_titled(Display *d, Window w, const char *title)
{
    Window root, parent, *children = NULL, found = 0;
    unsigned n = 0;
    if (!XQueryTree(d, w, &root, &parent, &children, &n))
        return 0;
    for (unsigned i = 0; i < n && !found; i++) {
        if (has_title(d, children[i], title)) {
            Window r2, p2, *inner = NULL;
            unsigned m = 0;
            if (XQueryTree(d, children[i], &r2, &p2, &inner, &m) && m > 0)
                found = inner[0];
            if (inner)
                XFree(inner);
        } else
            found = find_titled(d, children[i], title);
    }
    if (children)
        XFree(children);
    return found;
}

int FindWindow(const char *cls, const char *title)
{
    Display *d = display();
    if (!d || !title)
        return 0;
    return (int)find_titled(d, DefaultRootWindow(d), title);
}

int PostMessage(int hwnd, int msg, int wparam, int lparam)
{
    Display *d = display();
    if (!d || !hwnd)
        return 0;
    XEvent ev;
    memset(&ev, 0, sizeof ev);
    ev.xclient.type = ClientMessage;
    ev.xclient.window = (Window)(unsigned)hwnd;
    ev.xclient.message_type = XInternAtom(d, "_SWF_PostMessageAtom", False);
    ev.xclient.format = 32;
    ev.xclient.data.l[0] = (unsigned)hwnd;
    ev.xclient.data.l[1] = msg;
    ev.xclient.data.l[2] = wparam;
    ev.xclient.data.l[3] = lparam;
    int ok = XSendEvent(d, (Window)(unsigned)hwnd, False, NoEventMask, &ev) != 0;
    XFlush(d);
    return ok;
}

int SetForegroundWindow(int hwnd)
{
    Display *d = display();
    if (!d || !hwnd)
        return 0;
    Window root, parent, *children = NULL;
    unsigned n;
    if (XQueryTree(d, (Window)(unsigned)hwnd, &root, &parent, &children, &n)) {
        if (children)
            XFree(children);
        XRaiseWindow(d, parent != root ? parent : (Window)(unsigned)hwnd);
    }
    XFlush(d);
    return 1;
}

/* ---------------------------------------------------------------- shell32 */

/* Starts file with its parameters (a .exe with mono) and returns without waiting. */
void *ShellExecute(void *hwnd, const char *op, const char *file, const char *params,
                   const char *dir, int show)
{
    char *path = fix_path(file);
    char *cwd = dir ? fix_path(dir) : NULL;
    size_t len = strlen(path);
    FILE *f = fopen(path, "rb");
    if (!f) {
        free(path), free(cwd);
        return (void *)2; /* ERROR_FILE_NOT_FOUND */
    }
    /* A .NET program (a .exe with the "MZ" header) runs with mono, a script with sh. */
    char magic[2] = {0};
    int exe = len > 4 && strcasecmp(path + len - 4, ".exe") == 0 && fread(magic, 1, 2, f) == 2 && magic[0] == 'M' && magic[1] == 'Z';
    fclose(f);
    char *cmd;
    const char *runner = exe ? "exec mono " : access(path, X_OK) == 0 ? "exec " : "exec sh ";
    if (asprintf(&cmd, "%s'%s' %s", runner, path, params ? params : "") < 0)
        cmd = NULL;
    pid_t pid = fork();
    if (pid == 0) {
        if (fork() == 0) {
            setsid();
            if (cwd && cwd[0] && chdir(cwd) != 0)
                _exit(127);
            execl("/bin/sh", "sh", "-c", cmd, (char *)NULL);
            _exit(127);
        }
        _exit(0);
    }
    if (pid > 0)
        waitpid(pid, NULL, 0);
    free(cmd), free(path), free(cwd);
    return (void *)42;
}

/* ---------------------------------------------------------------- SysHook.dll: nothing to hook */

void InstallLaunchEv(void) {}
void UninstallLaunchEv(void) {}

/* ---------------------------------------------------------------- ole32 / oleaut32: no COM */

#define E_NOTIMPL ((int)0x80004001)

int CoInitializeEx(void *reserved, unsigned coinit) { return 0; }
void CoUninitialize(void) {}
int CreateBindCtx(int reserved, void **ctx) { if (ctx) *ctx = NULL; return E_NOTIMPL; }
int CreateClassMoniker(void *clsid, void **moniker) { if (moniker) *moniker = NULL; return E_NOTIMPL; }
int GetRunningObjectTable(int reserved, void **rot) { if (rot) *rot = NULL; return E_NOTIMPL; }
int RegisterActiveObject(void *unk, void *clsid, unsigned flags, unsigned *reg) { if (reg) *reg = 0; return E_NOTIMPL; }

/* ---------------------------------------------------------------- fingerprint reader */

static char bank[1024];

int GetTimeStamp(char *stamp, int *len)
{
    time_t now = time(NULL);
    struct tm tm;
    localtime_r(&now, &tm);
    char buf[32];
    strftime(buf, sizeof buf, "%Y%m%d%H%M%S", &tm);
    snprintf(stamp, *len + 1, "%s", buf);
    *len = strlen(buf);
    return 0;
}

int SetPassword(int type, const char *pwd, int len)
{
    snprintf(bank, sizeof bank, "%.*s", len, pwd);
    return 0;
}

int GetPassword(int type, const char *stamp, int stamp_len, char *pwd, int *len)
{
    if (!bank[0])
        return 1;
    snprintf(pwd, *len, "%s", bank);
    *len = strlen(bank);
    return 0;
}

int DelPassword(int type, const char *stamp, int stamp_len)
{
    bank[0] = 0;
    return 0;
}

int FPVerify(void *callback, int type, const char *stamp, int stamp_len) { return 12; }
int FPVerifyAbort(int type, const char *stamp, int stamp_len) { return 0; }
int IsUserProfileExist(void) { return 1; }
int SetOnFPResultProc(void *callback) { return 0; }

/* No encryption here: the data is copied as it is. */
static int copy_data(const char *data, int len, char *out, int *size)
{
    int n = len < *size ? len : *size - 1;
    memcpy(out, data, n);
    out[n] = 0;
    *size = n;
    return 0;
}

int EnCryptData(const char *key, const char *data, int len, char *out, int *size) { return copy_data(data, len, out, size); }
int DeCryptData(const char *key, const char *data, int len, char *out, int *size) { return copy_data(data, len, out, size); }
