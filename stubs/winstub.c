/*
 * Stand-in for the Windows API under Mono (not part of the program): the functions of
 * kernel32, user32, setupapi and hid.dll that HIDClass calls, mapped in by HIDClass.dll.config.
 * The mouse is played through files: each subfolder of $HIDSTUB_DIR is one HID interface,
 * with `info` (VID PID in hex, input and feature report length, usage page and usage in hex),
 * `input` (reports appended by whoever plays the mouse) and `feature` (written here).
 * Mouse and keyboard output, and the keyboard hook, go to the X display ($DISPLAY).
 */
#define _GNU_SOURCE
#include <dirent.h>
#include <dlfcn.h>
#include <errno.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <sys/syscall.h>
#include <time.h>
#include <unistd.h>
#include <X11/Xlib.h>
#include <X11/XKBlib.h>
#include <X11/keysym.h>
#include <X11/extensions/XTest.h>
#include <X11/extensions/record.h>

#define ERROR_FILE_NOT_FOUND 2
#define ERROR_INVALID_HANDLE 6
#define ERROR_INSUFFICIENT_BUFFER 122
#define ERROR_NO_MORE_ITEMS 259
#define ERROR_MR_MID_NOT_FOUND 317
#define ERROR_IO_PENDING 997
#define ERROR_DEVICE_NOT_CONNECTED 1167
#define ERROR_INVALID_USER_BUFFER 1784
#define WAIT_OBJECT_0 0
#define WAIT_TIMEOUT 0x102
#define WM_DEVICECHANGE 0x0219
#define DBT_DEVICEARRIVAL 0x8000
#define DBT_DEVICEREMOVECOMPLETE 0x8004
#define HIDP_STATUS_SUCCESS 0x00110000

typedef struct { uint32_t d1; uint16_t d2, d3; uint8_t d4[8]; } GUID;
static const GUID hid_guid = { 0x4d1e55b2, 0xf16f, 0x11cf, { 0x88, 0xcb, 0x00, 0x11, 0x11, 0x00, 0x00, 0x30 } };

typedef struct { uint32_t cbSize; GUID guid; uint32_t flags; uintptr_t reserved; } SP_DEVICE_INTERFACE_DATA;
typedef struct { int32_t size; uint16_t vid, pid, version; } HIDD_ATTRIBUTES;
typedef struct { uint16_t usage, usage_page, input_len, output_len, feature_len, rest[27]; } HIDP_CAPS;
typedef struct { uintptr_t internal, internal_high; uint32_t offset, offset_high; void *event; } OVERLAPPED;

typedef struct { unsigned vid, pid, input_len, feature_len, usage_page, usage; } info_t;

/* ---- handles: interfaces opened by CreateFile, and events ---- */

#define HANDLE_BASE 0x5a000000
#define MAX_HANDLES 4096
enum { H_FREE, H_FILE, H_EVENT };
typedef struct {
    int kind;
    char path[1024];        /* H_FILE: the interface folder */
    info_t info;
    long offset;            /* H_FILE: next unread byte of `input` */
    int num_buffers;
    int file;               /* H_EVENT: the handle of the pending read, 0 when none */
    unsigned char *buffer;
    int length;
    OVERLAPPED *ov;
} handle_t;

static handle_t handles[MAX_HANDLES];
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

static handle_t *lookup(void *h, int kind)
{
    intptr_t i = (intptr_t)h - HANDLE_BASE;
    if (i < 0 || i >= MAX_HANDLES || handles[i].kind != kind) {
        errno = ERROR_INVALID_HANDLE;
        return NULL;
    }
    return &handles[i];
}

static void *new_handle(int kind)
{
    for (int i = 0; i < MAX_HANDLES; i++)
        if (handles[i].kind == H_FREE) {
            memset(&handles[i], 0, sizeof handles[i]);
            handles[i].kind = kind;
            return (void *)(intptr_t)(HANDLE_BASE + i);
        }
    return NULL;
}

static int read_info(const char *folder, info_t *info)
{
    char name[1100];
    snprintf(name, sizeof name, "%s/info", folder);
    FILE *f = fopen(name, "r");
    if (!f)
        return 0;
    int n = fscanf(f, "%x %x %u %u %x %x", &info->vid, &info->pid, &info->input_len,
                   &info->feature_len, &info->usage_page, &info->usage);
    fclose(f);
    return n == 6;
}

static long input_size(const char *folder)
{
    char name[1100];
    struct stat st;
    snprintf(name, sizeof name, "%s/input", folder);
    return stat(name, &st) == 0 ? (long)st.st_size : 0;
}

/* ---- kernel32 ---- */

void *CreateFile(const char *name, uint32_t access, int share, void *sa, int disposition, int flags, int template)
{
    info_t info;
    if (!name || !read_info(name, &info)) {
        errno = ERROR_FILE_NOT_FOUND;
        return (void *)(intptr_t)-1;
    }
    pthread_mutex_lock(&lock);
    void *h = new_handle(H_FILE);
    if (h) {
        handle_t *f = lookup(h, H_FILE);
        snprintf(f->path, sizeof f->path, "%s", name);
        f->info = info;
        f->num_buffers = 32;
    }
    pthread_mutex_unlock(&lock);
    return h ? h : (void *)(intptr_t)-1;
}

void *CreateEvent(void *sa, int manual_reset, int initial_state, const char *name)
{
    pthread_mutex_lock(&lock);
    void *h = new_handle(H_EVENT);
    pthread_mutex_unlock(&lock);
    return h;
}

int ReadFile(void *file, void *buffer, int length, int *read, OVERLAPPED *ov)
{
    pthread_mutex_lock(&lock);
    handle_t *e = ov ? lookup(ov->event, H_EVENT) : NULL;
    if (!lookup(file, H_FILE) || !e) {
        pthread_mutex_unlock(&lock);
        return 0;
    }
    e->file = (int)(intptr_t)file;
    e->buffer = buffer;
    e->length = length;
    e->ov = ov;
    pthread_mutex_unlock(&lock);
    errno = ERROR_IO_PENDING;
    return 0;
}

/* Completes the event's pending read when a whole report is there; 1 when done. */
static int complete_read(handle_t *e)
{
    handle_t *f = lookup((void *)(intptr_t)e->file, H_FILE);
    if (!f || f->info.input_len == 0 || input_size(f->path) - f->offset < (long)f->info.input_len)
        return 0;
    char name[1100];
    unsigned char report[256];
    int n = f->info.input_len < sizeof report ? (int)f->info.input_len : (int)sizeof report;
    snprintf(name, sizeof name, "%s/input", f->path);
    FILE *in = fopen(name, "rb");
    if (!in)
        return 0;
    fseek(in, f->offset, SEEK_SET);
    n = (int)fread(report, 1, n, in);
    fclose(in);
    f->offset += f->info.input_len;
    if (n > e->length)
        n = e->length;
    memcpy(e->buffer, report, n);
    e->ov->internal = 0;
    e->ov->internal_high = n;
    e->file = 0;
    return 1;
}

int WaitForSingleObject(void *event, int milliseconds)
{
    struct timespec start, now;
    clock_gettime(CLOCK_MONOTONIC, &start);
    for (;;) {
        pthread_mutex_lock(&lock);
        handle_t *e = lookup(event, H_EVENT);
        int done = e && e->file && complete_read(e);
        pthread_mutex_unlock(&lock);
        if (done)
            return WAIT_OBJECT_0;
        clock_gettime(CLOCK_MONOTONIC, &now);
        long elapsed = (now.tv_sec - start.tv_sec) * 1000 + (now.tv_nsec - start.tv_nsec) / 1000000;
        if (elapsed >= milliseconds)
            return WAIT_TIMEOUT;
        usleep(5000);
    }
}

int GetOverlappedResult(void *file, OVERLAPPED *ov, int *transferred, int wait)
{
    *transferred = (int)ov->internal_high;
    return 1;
}

int CancelIo(void *file)
{
    pthread_mutex_lock(&lock);
    for (int i = 0; i < MAX_HANDLES; i++)
        if (handles[i].kind == H_EVENT && handles[i].file == (int)(intptr_t)file)
            handles[i].file = 0;
    pthread_mutex_unlock(&lock);
    return 1;
}

int GetCurrentThreadId(void)
{
    return (int)syscall(SYS_gettid);
}

static const struct { int code; const char *text; } messages[] = {
    { 0, "The operation completed successfully." },
    { 2, "The system cannot find the file specified." },
    { 6, "The handle is invalid." },
    { 122, "The data area passed to a system call is too small." },
    { 259, "No more data is available." },
    { 997, "Overlapped I/O operation is in progress." },
    { 1167, "The device is not connected." },
    { 1784, "The supplied user buffer is not valid for the requested operation." },
};

int FormatMessage(int flags, int64_t *source, int code, int language, char *buffer, int size, int arguments)
{
    for (size_t i = 0; i < sizeof messages / sizeof messages[0]; i++)
        if (messages[i].code == code) {
            int n = snprintf(buffer, size, "%s\r\n", messages[i].text);
            if (n >= size) {
                errno = ERROR_INSUFFICIENT_BUFFER;
                return 0;
            }
            return n;
        }
    errno = ERROR_MR_MID_NOT_FOUND;
    return 0;
}

/* ---- hid.dll ---- */

void HidD_GetHidGuid(GUID *guid)
{
    *guid = hid_guid;
}

int HidD_GetAttributes(void *file, HIDD_ATTRIBUTES *attributes)
{
    handle_t *f = lookup(file, H_FILE);
    if (!f)
        return 0;
    attributes->vid = f->info.vid;
    attributes->pid = f->info.pid;
    attributes->version = 0;
    return 1;
}

int HidD_GetPreparsedData(void *file, info_t **data)
{
    handle_t *f = lookup(file, H_FILE);
    if (!f)
        return 0;
    *data = malloc(sizeof(info_t));
    **data = f->info;
    return 1;
}

int HidP_GetCaps(info_t *data, HIDP_CAPS *caps)
{
    memset(caps, 0, sizeof *caps);
    caps->usage = data->usage;
    caps->usage_page = data->usage_page;
    caps->input_len = data->input_len;
    caps->feature_len = data->feature_len;
    return HIDP_STATUS_SUCCESS;
}

int HidD_FreePreparsedData(info_t *data)
{
    free(data);
    return 1;
}

int HidD_GetNumInputBuffers(void *file, int *count)
{
    handle_t *f = lookup(file, H_FILE);
    if (!f)
        return 0;
    *count = f->num_buffers;
    return 1;
}

int HidD_FlushQueue(void *file)
{
    pthread_mutex_lock(&lock);
    handle_t *f = lookup(file, H_FILE);
    if (f)
        f->offset = input_size(f->path);
    pthread_mutex_unlock(&lock);
    return f != NULL;
}

int HidD_SetFeature(void *file, const unsigned char *report, int length)
{
    handle_t *f = lookup(file, H_FILE);
    struct stat st;
    char name[1100];
    if (!f)
        return 0;
    if (stat(f->path, &st) != 0) {
        errno = ERROR_DEVICE_NOT_CONNECTED;
        return 0;
    }
    snprintf(name, sizeof name, "%s/feature", f->path);
    FILE *out = fopen(name, "a");
    if (!out) {
        errno = ERROR_DEVICE_NOT_CONNECTED;
        return 0;
    }
    for (int i = 0; i < length; i++)
        fprintf(out, i ? " %02x" : "%02x", report[i]);
    fputc('\n', out);
    fclose(out);
    return 1;
}

/* ---- setupapi: a snapshot of the interface folders, in name order ---- */

typedef struct { int count; char **paths; } device_set;

static int is_folder(const struct dirent *d)
{
    return d->d_name[0] != '.' && (d->d_type == DT_DIR || d->d_type == DT_UNKNOWN);
}

static device_set *snapshot(void)
{
    device_set *set = calloc(1, sizeof *set);
    char root[1024];
    struct dirent **list;
    const char *dir = getenv("HIDSTUB_DIR");
    if (!dir || !realpath(dir, root))
        return set;
    int n = scandir(root, &list, is_folder, alphasort);
    if (n < 0)
        return set;
    set->paths = calloc(n ? n : 1, sizeof(char *));
    for (int i = 0; i < n; i++) {
        char path[2048];
        struct stat st;
        snprintf(path, sizeof path, "%s/%s", root, list[i]->d_name);
        if (stat(path, &st) == 0 && S_ISDIR(st.st_mode))
            set->paths[set->count++] = strdup(path);
        free(list[i]);
    }
    free(list);
    return set;
}

static void free_set(device_set *set)
{
    for (int i = 0; i < set->count; i++)
        free(set->paths[i]);
    free(set->paths);
    free(set);
}

void *SetupDiGetClassDevs(GUID *guid, void *enumerator, void *parent, int flags)
{
    return snapshot();
}

int SetupDiEnumDeviceInterfaces(device_set *set, void *info, GUID *guid, int index, SP_DEVICE_INTERFACE_DATA *data)
{
    if (data->cbSize != sizeof *data) {
        errno = ERROR_INVALID_USER_BUFFER;
        return 0;
    }
    if (index < 0 || index >= set->count) {
        errno = ERROR_NO_MORE_ITEMS;
        return 0;
    }
    data->guid = *guid;
    data->flags = 1;
    data->reserved = (uintptr_t)index + 1;
    return 1;
}

int SetupDiGetDeviceInterfaceDetail(device_set *set, SP_DEVICE_INTERFACE_DATA *data, unsigned char *detail,
                                    int size, int *required, void *info)
{
    int index = (int)data->reserved - 1;
    if (index < 0 || index >= set->count) {
        errno = ERROR_NO_MORE_ITEMS;
        return 0;
    }
    int need = 4 + (int)strlen(set->paths[index]) + 1;
    if (required)
        *required = need;
    if (!detail || size < need) {
        errno = ERROR_INSUFFICIENT_BUFFER;
        return 0;
    }
    if (*(uint32_t *)detail != (sizeof(void *) == 4 ? 5 : 8)) {
        errno = ERROR_INVALID_USER_BUFFER;
        return 0;
    }
    strcpy((char *)detail + 4, set->paths[index]);
    return 1;
}

int SetupDiDestroyDeviceInfoList(device_set *set)
{
    free_set(set);
    return 1;
}

/* ---- user32: messages into Mono's own window queue ---- */

static struct {
    void *(*domain_get)(void);
    void *(*thread_attach)(void *);
    void *(*load)(const char *, int *);
    void *(*get_image)(void *);
    void *(*class_from_name)(void *, const char *, const char *);
    void *(*get_method)(void *, const char *, int);
    void *(*invoke)(void *, void *, void **, void **);
    void *post_message;
    void *domain;           /* the application domain of the program's windows */
} mono;
static pthread_once_t mono_once = PTHREAD_ONCE_INIT;

static void mono_init(void)
{
    mono.domain_get = dlsym(RTLD_DEFAULT, "mono_domain_get");
    mono.thread_attach = dlsym(RTLD_DEFAULT, "mono_thread_attach");
    mono.load = dlsym(RTLD_DEFAULT, "mono_assembly_load_with_partial_name");
    mono.get_image = dlsym(RTLD_DEFAULT, "mono_assembly_get_image");
    mono.class_from_name = dlsym(RTLD_DEFAULT, "mono_class_from_name");
    mono.get_method = dlsym(RTLD_DEFAULT, "mono_class_get_method_from_name");
    mono.invoke = dlsym(RTLD_DEFAULT, "mono_runtime_invoke");
}

/* Called on a thread of the program: remembers its domain (a test host runs the program in a
   domain of its own) and finds XplatUI.PostMessage there. */
static void mono_remember_domain(void)
{
    pthread_once(&mono_once, mono_init);
    if (!mono.domain_get || !mono.thread_attach || !mono.load || !mono.get_image ||
        !mono.class_from_name || !mono.get_method || !mono.invoke)
        return;
    pthread_mutex_lock(&lock);
    if (!mono.domain) {
        mono.domain = mono.domain_get();
        int status = 0;
        void *assembly = mono.load("System.Windows.Forms", &status);
        void *klass = assembly ? mono.class_from_name(mono.get_image(assembly), "System.Windows.Forms", "XplatUI") : NULL;
        mono.post_message = klass ? mono.get_method(klass, "PostMessage", 4) : NULL;
    }
    pthread_mutex_unlock(&lock);
}

typedef struct { void (*function)(void *); void *argument; } mono_call;

static void *mono_call_thread(void *call)
{
    mono.thread_attach(mono.domain);
    ((mono_call *)call)->function(((mono_call *)call)->argument);
    return NULL;
}

/* Runs the function where it may call into the program: at once on a thread of the program,
   else on a short-lived thread attached to the program's domain (a thread of this library that
   stayed attached would hold up the garbage collector and the program's end). */
static void in_mono(void (*function)(void *), void *argument)
{
    pthread_t thread;
    mono_call call = { function, argument };
    if (mono.domain_get())
        function(argument);
    else if (pthread_create(&thread, NULL, mono_call_thread, &call) == 0)
        pthread_join(thread, NULL);
}

typedef struct { void *window; int32_t message; intptr_t wparam, lparam; int posted; } post_args;

static void post_in_mono(void *argument)
{
    post_args *a = argument;
    void *exception = NULL;
    void *args[4] = { &a->window, &a->message, &a->wparam, &a->lparam };
    mono.invoke(mono.post_message, NULL, args, &exception);
    a->posted = exception == NULL;
}

static int post(void *window, int32_t message, intptr_t wparam, intptr_t lparam)
{
    post_args a = { window, message, wparam, lparam, 0 };
    if (mono.post_message)
        in_mono(post_in_mono, &a);
    return a.posted;
}

intptr_t PostMessage(void *window, int message, int wparam, int lparam)
{
    mono_remember_domain();
    return post(window, message, wparam, lparam);
}

/* RegisterDeviceNotification: a watcher posts WM_DEVICECHANGE when a folder comes or goes. */

#define MAX_WINDOWS 64
static void *windows[MAX_WINDOWS];
static int window_count;
static pthread_t watcher;
static int watching;

static int in_set(device_set *set, const char *path)
{
    for (int i = 0; i < set->count; i++)
        if (strcmp(set->paths[i], path) == 0)
            return 1;
    return 0;
}

static void notify(int event, const char *path)
{
    /* DEV_BROADCAST_DEVICEINTERFACE: size, type 5, reserved, class GUID, then the name. It is
       read when the message is handled, so it is never freed. */
    int size = 28 + (int)strlen(path) + 1;
    unsigned char *broadcast = calloc(1, size);
    int32_t head[3] = { size, 5, 0 };
    memcpy(broadcast, head, 12);
    memcpy(broadcast + 12, &hid_guid, 16);
    strcpy((char *)broadcast + 28, path);
    pthread_mutex_lock(&lock);
    int count = window_count;
    pthread_mutex_unlock(&lock);
    for (int i = 0; i < count; i++)
        post(windows[i], WM_DEVICECHANGE, event, (intptr_t)broadcast);
}

static void *watch(void *unused)
{
    device_set *before = snapshot();
    for (;;) {
        usleep(200000);
        device_set *now = snapshot();
        for (int i = 0; i < before->count; i++)
            if (!in_set(now, before->paths[i]))
                notify(DBT_DEVICEREMOVECOMPLETE, before->paths[i]);
        for (int i = 0; i < now->count; i++)
            if (!in_set(before, now->paths[i]))
                notify(DBT_DEVICEARRIVAL, now->paths[i]);
        free_set(before);
        before = now;
    }
    return NULL;
}

void *RegisterDeviceNotification(void *window, void *filter, int flags)
{
    int i;
    mono_remember_domain();
    pthread_mutex_lock(&lock);
    for (i = 0; i < window_count && windows[i] != window; i++)
        ;
    if (i == window_count && window_count < MAX_WINDOWS)
        windows[window_count++] = window;
    if (!watching)
        watching = pthread_create(&watcher, NULL, watch, NULL) == 0;
    pthread_mutex_unlock(&lock);
    return i < MAX_WINDOWS ? (void *)(intptr_t)(i + 1) : NULL;
}

/* ---- user32: keys and buttons through XTest ---- */

#define KEYEVENTF_EXTENDEDKEY 0x1
#define KEYEVENTF_KEYUP 0x2

static const struct { int vk; KeySym keysym; int extended; } keymap[] = {
    { 0x08, XK_BackSpace, 0 }, { 0x09, XK_Tab, 0 }, { 0x0d, XK_Return, 0 }, { 0x1b, XK_Escape, 0 },
    { 0x20, XK_space, 0 }, { 0x10, XK_Shift_L, 0 }, { 0x10, XK_Shift_R, 0 },
    { 0x11, XK_Control_L, 0 }, { 0x11, XK_Control_R, 1 }, { 0x12, XK_Alt_L, 0 }, { 0x12, XK_Alt_R, 1 },
    { 0x5b, XK_Super_L, 1 }, { 0x5c, XK_Super_R, 1 }, { 0x21, XK_Prior, 1 }, { 0x22, XK_Next, 1 },
    { 0x23, XK_End, 1 }, { 0x24, XK_Home, 1 }, { 0x25, XK_Left, 1 }, { 0x26, XK_Up, 1 },
    { 0x27, XK_Right, 1 }, { 0x28, XK_Down, 1 }, { 0x2d, XK_Insert, 1 }, { 0x2e, XK_Delete, 1 },
};

/* Virtual key to keysym: letters, digits, function keys and the table above. */
static KeySym vk_to_keysym(int vk, int extended)
{
    if (vk >= 'A' && vk <= 'Z')
        return XK_a + (vk - 'A');
    if (vk >= '0' && vk <= '9')
        return XK_0 + (vk - '0');
    if (vk >= 0x70 && vk <= 0x87)
        return XK_F1 + (vk - 0x70);
    for (size_t i = 0; i < sizeof keymap / sizeof keymap[0]; i++)
        if (keymap[i].vk == vk && keymap[i].extended == extended)
            return keymap[i].keysym;
    for (size_t i = 0; i < sizeof keymap / sizeof keymap[0]; i++)
        if (keymap[i].vk == vk)
            return keymap[i].keysym;
    return NoSymbol;
}

/* Keysym to virtual key, with the extended flag; 0 for a key the table does not know. */
static int keysym_to_vk(KeySym keysym, int *extended)
{
    *extended = 0;
    if (keysym >= XK_a && keysym <= XK_z)
        return 'A' + (int)(keysym - XK_a);
    if (keysym >= XK_A && keysym <= XK_Z)
        return 'A' + (int)(keysym - XK_A);
    if (keysym >= XK_0 && keysym <= XK_9)
        return '0' + (int)(keysym - XK_0);
    if (keysym >= XK_F1 && keysym <= XK_F24)
        return 0x70 + (int)(keysym - XK_F1);
    for (size_t i = 0; i < sizeof keymap / sizeof keymap[0]; i++)
        if (keymap[i].keysym == keysym) {
            *extended = keymap[i].extended;
            return keymap[i].vk;
        }
    return 0;
}

static Display *test_display;
static pthread_mutex_t test_lock = PTHREAD_MUTEX_INITIALIZER;

static Display *open_test_display(void)
{
    if (!test_display)
        test_display = XOpenDisplay(NULL);
    return test_display;
}

void keybd_event(unsigned char vk, unsigned char scan, uint32_t flags, uint32_t extra)
{
    pthread_mutex_lock(&test_lock);
    Display *d = open_test_display();
    KeySym keysym = vk_to_keysym(vk, (flags & KEYEVENTF_EXTENDEDKEY) != 0);
    KeyCode code = d && keysym != NoSymbol ? XKeysymToKeycode(d, keysym) : 0;
    if (code) {
        XTestFakeKeyEvent(d, code, (flags & KEYEVENTF_KEYUP) == 0, CurrentTime);
        XSync(d, False);
    }
    pthread_mutex_unlock(&test_lock);
}

static void click(Display *d, unsigned button, int presses)
{
    for (int i = 0; i < presses; i++) {
        XTestFakeButtonEvent(d, button, True, CurrentTime);
        XTestFakeButtonEvent(d, button, False, CurrentTime);
    }
}

void mouse_event(uint32_t flags, int dx, int dy, int data, uint32_t extra)
{
    static const struct { uint32_t flag; unsigned button; int down; } buttons[] = {
        { 0x0002, 1, 1 }, { 0x0004, 1, 0 }, { 0x0008, 3, 1 }, { 0x0010, 3, 0 }, { 0x0020, 2, 1 }, { 0x0040, 2, 0 },
    };
    pthread_mutex_lock(&test_lock);
    Display *d = open_test_display();
    if (d) {
        for (size_t i = 0; i < sizeof buttons / sizeof buttons[0]; i++)
            if (flags & buttons[i].flag)
                XTestFakeButtonEvent(d, buttons[i].button, buttons[i].down, CurrentTime);
        if (flags & 0x0080)
            XTestFakeButtonEvent(d, data == 2 ? 9 : 8, True, CurrentTime);
        if (flags & 0x0100)
            XTestFakeButtonEvent(d, data == 2 ? 9 : 8, False, CurrentTime);
        if (flags & 0x0800)
            click(d, data > 0 ? 4 : 5, abs(data) / 120 ? abs(data) / 120 : 1);
        if (flags & 0x1000)
            click(d, data > 0 ? 7 : 6, abs(data) / 120 ? abs(data) / 120 : 1);
        XSync(d, False);
    }
    pthread_mutex_unlock(&test_lock);
}

/* ---- user32: WH_KEYBOARD from the keys of the X display (RECORD extension) ---- */

typedef int (*hook_proc)(int code, int wparam, intptr_t lparam);

static struct {
    hook_proc proc;
    Display *control, *data;
    XRecordContext context;
    KeySym *keysyms;
    int min_keycode, per_keycode;
    pthread_t thread;
    int started;
    pthread_mutex_t start_lock;
    pthread_cond_t start_cond;
} hook = { .start_lock = PTHREAD_MUTEX_INITIALIZER, .start_cond = PTHREAD_COND_INITIALIZER };

typedef struct { int vk; intptr_t lparam; } key_args;

static void call_hook(void *argument)
{
    key_args *k = argument;
    /* A message loop peeks before it removes: HC_NOREMOVE, then HC_ACTION. */
    hook.proc(3, k->vk, k->lparam);
    hook.proc(0, k->vk, k->lparam);
}

static void record_callback(XPointer closure, XRecordInterceptData *record)
{
    if (record->category == XRecordStartOfData) {
        pthread_mutex_lock(&hook.start_lock);
        hook.started = 1;
        pthread_cond_signal(&hook.start_cond);
        pthread_mutex_unlock(&hook.start_lock);
    } else if (record->category == XRecordFromServer && record->data) {
        int type = record->data[0] & 0x7f, keycode = record->data[1], extended;
        KeySym keysym = hook.keysyms[(keycode - hook.min_keycode) * hook.per_keycode];
        key_args k = { keysym_to_vk(keysym, &extended), 0 };
        if (k.vk && (type == KeyPress || type == KeyRelease)) {
            /* repeat count 1, scan code, extended key, and on release previous state and transition */
            uint32_t lparam = 1 | (uint32_t)((keycode - 8) & 0xff) << 16 | (uint32_t)extended << 24;
            if (type == KeyRelease)
                lparam |= 0xc0000000u;
            k.lparam = (intptr_t)lparam;
            in_mono(call_hook, &k);
        }
    }
    XRecordFreeData(record);
}

static void *record_thread(void *unused)
{
    XRecordEnableContext(hook.data, hook.context, record_callback, NULL);
    return NULL;
}

static void close_hook(void)
{
    if (hook.context)
        XRecordFreeContext(hook.control, hook.context);
    if (hook.keysyms)
        XFree(hook.keysyms);
    if (hook.data)
        XCloseDisplay(hook.data);
    if (hook.control)
        XCloseDisplay(hook.control);
    hook.context = 0;
    hook.keysyms = NULL;
    hook.control = hook.data = NULL;
    hook.proc = NULL;
}

int SetWindowsHookEx(int id, hook_proc proc, void *instance, int thread)
{
    int max_keycode, major, minor;
    if (hook.proc || id != 2)
        return 0;
    mono_remember_domain();
    hook.proc = proc;
    hook.control = XOpenDisplay(NULL);
    hook.data = XOpenDisplay(NULL);
    if (!hook.control || !hook.data || !XRecordQueryVersion(hook.control, &major, &minor)) {
        close_hook();
        return 0;
    }
    XDisplayKeycodes(hook.control, &hook.min_keycode, &max_keycode);
    hook.keysyms = XGetKeyboardMapping(hook.control, hook.min_keycode, max_keycode - hook.min_keycode + 1, &hook.per_keycode);
    XRecordClientSpec clients = XRecordAllClients;
    XRecordRange *range = XRecordAllocRange();
    range->device_events.first = KeyPress;
    range->device_events.last = KeyRelease;
    hook.context = XRecordCreateContext(hook.control, 0, &clients, 1, &range, 1);
    XFree(range);
    XSync(hook.control, False);
    hook.started = 0;
    if (!hook.context || pthread_create(&hook.thread, NULL, record_thread, NULL) != 0) {
        close_hook();
        return 0;
    }
    /* Keys pressed after this returns reach the hook. */
    struct timespec until;
    clock_gettime(CLOCK_REALTIME, &until);
    until.tv_sec += 5;
    pthread_mutex_lock(&hook.start_lock);
    while (!hook.started && pthread_cond_timedwait(&hook.start_cond, &hook.start_lock, &until) == 0)
        ;
    pthread_mutex_unlock(&hook.start_lock);
    return 1;
}

int UnhookWindowsHookEx(int id)
{
    if (!hook.proc || id != 1)
        return 0;
    XRecordDisableContext(hook.control, hook.context);
    XSync(hook.control, False);
    pthread_join(hook.thread, NULL);
    close_hook();
    return 1;
}

int CallNextHookEx(int id, int code, int wparam, intptr_t lparam)
{
    return 0;
}
