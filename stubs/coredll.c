/*
 * Stand-in for coredll.dll, the Windows Mobile kernel library, built as libcoredll.so for Mono.
 * It is not the device. It keeps what the programs rely on working for real: named events that
 * block and wake, and the table of user notifications whose time triggers set their named event
 * when the process's clock reaches the start time. Window, drawing, power and sound calls get
 * plain answers: there is no taskbar, no backlight and no speaker here, and the Today screen
 * host only paints the Today item's background and gives its text colour.
 */
#include <dlfcn.h>
#include <pthread.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <unistd.h>

#define WAIT_OBJECT_0 0
#define WAIT_TIMEOUT 0x102
#define WAIT_FAILED 0xFFFFFFFF
#define INFINITE 0xFFFFFFFF
#define EVENT_PULSE 1
#define EVENT_RESET 2
#define EVENT_SET 3
#define CNT_TIME 2
#define MAX_HANDLES 256

typedef struct Event {
    char *name;
    int manualReset, signaled, refs;
    unsigned pulses;
    pthread_cond_t cond;
} Event;

/* The device's SYSTEMTIME and CE_NOTIFICATION_TRIGGER, as the OpenNETCF stand-in passes them. */
typedef struct {
    uint16_t year, month, dayOfWeek, day, hour, minute, second, milliseconds;
} SYSTEMTIME;

typedef struct {
    uint32_t size, type, event;
    uint16_t *application, *arguments;
    SYSTEMTIME start, end;
} CE_NOTIFICATION_TRIGGER;

typedef struct {
    intptr_t handle;
    uint32_t type, event;
    uint16_t *application, *arguments;
    SYSTEMTIME start, end;
    time_t startTime;
    int fired;
} Notification;

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static Event *handles[MAX_HANDLES];
static Notification *notifications[MAX_HANDLES];
static intptr_t nextNotification = 1;
static int timerStarted;
static char powerState[32] = "on";
static intptr_t powerRequirements;
static uint32_t volume = 0xFFFFFFFF;

/* Handles are small numbers, so a handle that was closed meanwhile is refused, not followed. */
static Event *EventOf(intptr_t h)
{
    return (h > 0 && h <= MAX_HANDLES) ? handles[h - 1] : NULL;
}

static void Release(Event *e)
{
    if (--e->refs == 0) {
        pthread_cond_destroy(&e->cond);
        free(e->name);
        free(e);
    }
}

static Event *FindEvent(const char *name)
{
    for (int i = 0; i < MAX_HANDLES; i++)
        if (handles[i] && handles[i]->name && strcmp(handles[i]->name, name) == 0)
            return handles[i];
    return NULL;
}

intptr_t CreateEvent(int reserved, int manualReset, int initialState, const char *name)
{
    pthread_mutex_lock(&lock);
    Event *e = name ? FindEvent(name) : NULL;
    if (e == NULL) {
        e = calloc(1, sizeof(Event));
        e->name = name ? strdup(name) : NULL;
        e->manualReset = manualReset;
        e->signaled = initialState;
        pthread_condattr_t attr;
        pthread_condattr_init(&attr);
        pthread_condattr_setclock(&attr, CLOCK_MONOTONIC);
        pthread_cond_init(&e->cond, &attr);
    }
    intptr_t h = 0;
    for (int i = 0; i < MAX_HANDLES && h == 0; i++)
        if (handles[i] == NULL) {
            handles[i] = e;
            e->refs++;
            h = i + 1;
        }
    if (e->refs == 0) {
        pthread_cond_destroy(&e->cond);
        free(e->name);
        free(e);
    }
    pthread_mutex_unlock(&lock);
    return h;
}

static void Signal(Event *e, int flag)
{
    if (flag == EVENT_RESET) {
        e->signaled = 0;
    } else if (flag == EVENT_SET) {
        e->signaled = 1;
        pthread_cond_broadcast(&e->cond);
    } else if (flag == EVENT_PULSE) {
        e->pulses++;
        e->signaled = 0;
        pthread_cond_broadcast(&e->cond);
    }
}

int EventModify(intptr_t h, int flag)
{
    pthread_mutex_lock(&lock);
    Event *e = EventOf(h);
    if (e)
        Signal(e, flag);
    pthread_mutex_unlock(&lock);
    return e != NULL;
}

uint32_t WaitForSingleObject(intptr_t h, uint32_t ms)
{
    struct timespec deadline;
    clock_gettime(CLOCK_MONOTONIC, &deadline);
    deadline.tv_sec += ms / 1000;
    deadline.tv_nsec += (long)(ms % 1000) * 1000000;
    if (deadline.tv_nsec >= 1000000000) {
        deadline.tv_sec++;
        deadline.tv_nsec -= 1000000000;
    }
    pthread_mutex_lock(&lock);
    Event *e = EventOf(h);
    if (e == NULL) {
        pthread_mutex_unlock(&lock);
        return WAIT_FAILED;
    }
    e->refs++;
    unsigned pulses = e->pulses;
    uint32_t result = WAIT_OBJECT_0;
    while (!e->signaled && e->pulses == pulses) {
        int rc = ms == INFINITE ? pthread_cond_wait(&e->cond, &lock)
                                : pthread_cond_timedwait(&e->cond, &lock, &deadline);
        if (rc != 0 && !e->signaled && e->pulses == pulses) {
            result = WAIT_TIMEOUT;
            break;
        }
    }
    /* An auto-reset event lets one waiter through and turns unsignalled again. */
    if (result == WAIT_OBJECT_0 && !e->manualReset)
        e->signaled = 0;
    Release(e);
    pthread_mutex_unlock(&lock);
    return result;
}

int CloseHandle(intptr_t h)
{
    pthread_mutex_lock(&lock);
    Event *e = EventOf(h);
    if (e) {
        handles[h - 1] = NULL;
        Release(e);
    }
    pthread_mutex_unlock(&lock);
    return e != NULL;
}

/* ---- user notifications ---- */

static size_t Length16(const uint16_t *s)
{
    size_t n = 0;
    while (s && s[n])
        n++;
    return n;
}

static uint16_t *Copy16(const uint16_t *s)
{
    size_t n = Length16(s);
    uint16_t *c = calloc(n + 1, sizeof(uint16_t));
    if (s)
        memcpy(c, s, n * sizeof(uint16_t));
    return c;
}

/* "\\.\Notifications\NamedEvents\<Name>\..." names the event <Name> that the trigger sets. */
static void SetNamedEventOf(const uint16_t *application)
{
    static const char prefix[] = "\\\\.\\Notifications\\NamedEvents\\";
    char name[256];
    size_t n = 0, len = Length16(application);
    for (size_t i = 0; i < len && n < sizeof(name) - 1; i++)
        name[n++] = application[i] < 128 ? (char)application[i] : '?';
    name[n] = 0;
    if (strncmp(name, prefix, sizeof(prefix) - 1) != 0)
        return;
    char *eventName = name + sizeof(prefix) - 1;
    char *end = strchr(eventName, '\\');
    if (end)
        *end = 0;
    Event *e = FindEvent(eventName);
    if (e)
        Signal(e, EVENT_SET);
}

static void *TimerProc(void *unused)
{
    for (;;) {
        usleep(200000);
        pthread_mutex_lock(&lock);
        time_t now = time(NULL);
        for (int i = 0; i < MAX_HANDLES; i++) {
            Notification *n = notifications[i];
            if (n && n->type == CNT_TIME && !n->fired && n->startTime <= now) {
                n->fired = 1;
                SetNamedEventOf(n->application);
            }
        }
        pthread_mutex_unlock(&lock);
    }
    return NULL;
}

static time_t LocalTime(const SYSTEMTIME *st)
{
    struct tm t = {0};
    t.tm_year = st->year - 1900;
    t.tm_mon = st->month - 1;
    t.tm_mday = st->day;
    t.tm_hour = st->hour;
    t.tm_min = st->minute;
    t.tm_sec = st->second;
    t.tm_isdst = -1;
    return mktime(&t);
}

intptr_t CeSetUserNotificationEx(intptr_t h, const CE_NOTIFICATION_TRIGGER *trigger, void *userNotification)
{
    Notification *n = calloc(1, sizeof(Notification));
    n->type = trigger->type;
    n->event = trigger->event;
    n->application = Copy16(trigger->application);
    n->arguments = Copy16(trigger->arguments);
    n->start = trigger->start;
    n->end = trigger->end;
    n->startTime = LocalTime(&trigger->start);
    pthread_mutex_lock(&lock);
    for (int i = 0; i < MAX_HANDLES && n->handle == 0; i++)
        if (notifications[i] == NULL) {
            notifications[i] = n;
            n->handle = nextNotification++;
        }
    if (!timerStarted) {
        pthread_t thread;
        timerStarted = pthread_create(&thread, NULL, TimerProc, NULL) == 0;
        pthread_detach(thread);
    }
    pthread_mutex_unlock(&lock);
    intptr_t handle = n->handle;
    if (handle == 0) {
        free(n->application);
        free(n->arguments);
        free(n);
    }
    return handle;
}

int CeClearUserNotification(intptr_t h)
{
    int found = 0;
    pthread_mutex_lock(&lock);
    for (int i = 0; i < MAX_HANDLES; i++) {
        Notification *n = notifications[i];
        if (n && n->handle == h) {
            notifications[i] = NULL;
            free(n->application);
            free(n->arguments);
            free(n);
            found = 1;
        }
    }
    pthread_mutex_unlock(&lock);
    return found;
}

int CeGetUserNotificationHandles(intptr_t *buffer, int count, int *needed)
{
    pthread_mutex_lock(&lock);
    int n = 0;
    for (int i = 0; i < MAX_HANDLES; i++)
        if (notifications[i]) {
            if (buffer && n < count)
                buffer[n] = notifications[i]->handle;
            n++;
        }
    pthread_mutex_unlock(&lock);
    *needed = n;
    return buffer != NULL && count >= n;
}

/*
 * The blob is laid out as on the 32-bit device: CE_NOTIFICATION_INFO_HEADER (handle, status and
 * two pointers, 16 bytes), CE_NOTIFICATION_TRIGGER (52 bytes), then the application and the
 * arguments as UTF-16 strings ended by a zero character; the application starts at byte 68.
 */
int CeGetUserNotification(intptr_t h, int size, int *needed, uint8_t *buffer)
{
    int ok = 0;
    pthread_mutex_lock(&lock);
    for (int i = 0; i < MAX_HANDLES; i++) {
        Notification *n = notifications[i];
        if (n == NULL || n->handle != h)
            continue;
        size_t app = (Length16(n->application) + 1) * 2, args = (Length16(n->arguments) + 1) * 2;
        *needed = (int)(68 + app + args);
        if (buffer && size >= *needed) {
            uint32_t header[9] = {(uint32_t)n->handle, n->fired, 16, 0, 52, n->type, n->event, 68, (uint32_t)(68 + app)};
            memcpy(buffer, header, sizeof(header));
            memcpy(buffer + 36, &n->start, sizeof(SYSTEMTIME));
            memcpy(buffer + 52, &n->end, sizeof(SYSTEMTIME));
            memcpy(buffer + 68, n->application, app);
            memcpy(buffer + 68 + app, n->arguments, args);
            ok = 1;
        }
    }
    pthread_mutex_unlock(&lock);
    return ok;
}

/* ---- windows and drawing: no shell, taskbar or Today host on this machine ---- */

int ShowWindow(intptr_t hWnd, int cmdShow) { return hWnd != 0; }
intptr_t FindWindow(const char *className, const char *windowName) { return 0; }
int EnableWindow(intptr_t hWnd, int enable) { return 0; }
intptr_t GetForegroundWindow(void) { return 0; }
intptr_t GetCapture(void) { return 0; }
intptr_t GetParent(intptr_t hWnd) { return 0; }
/*
 * The Today screen host: asked for its text colour (WM_USER + 100) it answers white, and asked to
 * paint its background into the HDC of a Today item (message 1235, the HDC in wParam) it paints it
 * black. Under Mono an HDC is the Graphics of libgdiplus, which the process has loaded.
 */
intptr_t SendMessage(intptr_t hWnd, int msg, intptr_t wParam, intptr_t lParam)
{
    static int (*clear)(void *graphics, uint32_t argb);
    if (msg == 0x0400 + 100)
        return 0x00FFFFFF;
    if (msg == 1235 && wParam != 0) {
        if (clear == NULL)
            clear = dlsym(dlopen("libgdiplus.so.0", RTLD_LAZY), "GdipGraphicsClear");
        if (clear)
            clear((void *)wParam, 0xFF000000);
    }
    return 0;
}
uint32_t GetWindowLong(intptr_t hWnd, int index) { return 0; }
void SetWindowLong(intptr_t hWnd, int index, uint32_t value) { }
int BitBlt(intptr_t dest, int x, int y, int w, int h, intptr_t src, int xs, int ys, uint32_t rop) { return 1; }

/* ---- power: the device stays on unless a caller asks for another state ---- */

int GetSystemPowerState(uint16_t *name, int length, int *flags)
{
    pthread_mutex_lock(&lock);
    int i = 0;
    for (; powerState[i] && i < length - 1; i++)
        name[i] = (uint16_t)powerState[i];
    if (length > 0)
        name[i] = 0;
    pthread_mutex_unlock(&lock);
    *flags = 0;
    return 0;
}

int SetSystemPowerState(const uint16_t *name, int state, int options)
{
    pthread_mutex_lock(&lock);
    size_t i = 0;
    for (; name && name[i] && i < sizeof(powerState) - 1; i++)
        powerState[i] = (char)name[i];
    powerState[i] = 0;
    pthread_mutex_unlock(&lock);
    return 0;
}

int PowerPolicyNotify(int message, int data) { return 1; }

intptr_t SetPowerRequirement(const uint16_t *device, int state, int flags, void *system, int reserved)
{
    pthread_mutex_lock(&lock);
    intptr_t h = ++powerRequirements;
    pthread_mutex_unlock(&lock);
    return h;
}

int ReleasePowerRequirement(intptr_t h) { return 0; }

/* ---- sound volume ---- */

int waveOutGetVolume(intptr_t device, uint32_t *value)
{
    *value = volume;
    return 0;
}

int waveOutSetVolume(intptr_t device, uint32_t value)
{
    volume = value;
    return 0;
}
