/*
 * Stand-in for the printer firmware's native library (libidl): the display, its canvas
 * objects, touch, timers, the external keypad and the LEDs. It is not the firmware and draws
 * nothing: it keeps each object's kind, box, layer, colour, text, image and visibility, and
 * the input lines "touch down|move|up X Y" and "key CODE" stand for the outside world.
 */
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <unistd.h>
#include "idl.h"

#define DISPLAY_WIDTH 320
#define DISPLAY_HEIGHT 240
#define TIMERS 64
#define LEDS 3

typedef void (*idl_mouse_callback)(void *data, void *evas, void *evasObject, void *event);
typedef int (*idl_timer_callback)(void *data);
typedef void (*idl_button_callback)(int keycode);

enum { MOUSE_DOWN, MOUSE_UP, MOUSE_MOVE };

struct object {
    int id, kind, x, y, width, height, x2, y2, layer, fontHeight, visible;
    uint32_t rgba;
    char *text, *font, *file;
    idl_mouse_callback mouse[3];
    struct object *next;
};

struct event {
    int x, y;
};

struct timer {
    int id, interval;
    long long due;
    idl_timer_callback callback;
};

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static struct object *objects;
static int lastObjectId, lastTimerId;
static struct timer timers[TIMERS];
static volatile int running;
static idl_button_callback button;
static int leds[LEDS];

static struct object *lookup(int id)
{
    struct object *object;

    for (object = objects; object != NULL; object = object->next)
        if (object->id == id)
            return object;
    return NULL;
}

static void replace(char **field, const char *value)
{
    free(*field);
    *field = value ? strdup(value) : NULL;
}

/* A text is one cell per byte, half as wide as its height. */
static void measureText(struct object *object)
{
    object->width = (int)(object->text ? strlen(object->text) : 0) * object->fontHeight / 2;
    object->height = object->fontHeight;
}

static void measureLine(struct object *object)
{
    object->width = abs(object->x2 - object->x) + 1;
    object->height = abs(object->y2 - object->y) + 1;
}

static int create(struct object *object)
{
    struct object *created = malloc(sizeof(*created));

    *created = *object;
    pthread_mutex_lock(&lock);
    created->id = ++lastObjectId;
    created->next = objects;
    objects = created;
    pthread_mutex_unlock(&lock);
    return created->id;
}

int idlInitUI(void) { idl_trace("idlInitUI()"); return 0; }
int idlCleanupUI(int mode) { idl_trace("idlCleanupUI(%d)", mode); return 0; }
int idlInitUICanvas(void) { idl_trace("idlInitUICanvas()"); return 0; }
int idlCleanupUICanvas(void) { idl_trace("idlCleanupUICanvas()"); return 0; }
int idlUIGetWidth(void) { idl_trace("idlUIGetWidth()"); return DISPLAY_WIDTH; }
int idlUIGetHeight(void) { idl_trace("idlUIGetHeight()"); return DISPLAY_HEIGHT; }
int idlUIGetTouch(void) { idl_trace("idlUIGetTouch()"); return 1; }
int idlUIGetDisplay(void) { idl_trace("idlUIGetDisplay()"); return 1; }

int idlUISetDirtyArea(int x, int y, int width, int height)
{
    idl_trace("idlUISetDirtyArea(%d, %d, %d, %d)", x, y, width, height);
    return 0;
}

int idlUICreateImageObject(int x, int y, int width, int height, int layer, const char *file)
{
    struct object object = { .x = x, .y = y, .width = width, .height = height, .layer = layer };

    idl_trace("idlUICreateImageObject(%d, %d, %d, %d, %d, \"%s\")", x, y, width, height, layer, file);
    replace(&object.file, file);
    return create(&object);
}

int idlUICreateLineObject(int x1, int y1, int x2, int y2, uint32_t rgba)
{
    struct object object = { .x = x1, .y = y1, .x2 = x2, .y2 = y2, .rgba = rgba };

    idl_trace("idlUICreateLineObject(%d, %d, %d, %d, 0x%08x)", x1, y1, x2, y2, rgba);
    measureLine(&object);
    return create(&object);
}

int idlUICreateRectangleObject(int x, int y, int width, int height, uint32_t rgba)
{
    struct object object = { .x = x, .y = y, .width = width, .height = height, .rgba = rgba };

    idl_trace("idlUICreateRectangleObject(%d, %d, %d, %d, 0x%08x)", x, y, width, height, rgba);
    return create(&object);
}

int idlUICreateTextObject(int x, int y, int width, int height, int layer, const char *text, const char *font,
                          int fontHeight, uint32_t rgba)
{
    struct object object = { .x = x, .y = y, .layer = layer, .fontHeight = fontHeight, .rgba = rgba };

    idl_trace("idlUICreateTextObject(%d, %d, %d, %d, %d, \"%s\", \"%s\", %d, 0x%08x)", x, y, width, height, layer,
              text, font, fontHeight, rgba);
    replace(&object.text, text);
    replace(&object.font, font);
    measureText(&object);
    return create(&object);
}

/* Runs an update on a known object under the lock; an unknown id fails. */
#define UPDATE(id, statement)                          \
    do {                                               \
        struct object *object;                         \
        pthread_mutex_lock(&lock);                     \
        object = lookup(id);                           \
        if (object != NULL) {                          \
            statement;                                 \
        }                                              \
        pthread_mutex_unlock(&lock);                   \
        return object != NULL ? 0 : -1;                \
    } while (0)

int idlUIUpdateGeometry(int id, int x, int y, int width, int height)
{
    idl_trace("idlUIUpdateGeometry(%d, %d, %d, %d, %d)", id, x, y, width, height);
    UPDATE(id, object->x = x; object->y = y; object->width = width; object->height = height);
}

int idlUIUpdateLayer(int id, int layer)
{
    idl_trace("idlUIUpdateLayer(%d, %d)", id, layer);
    UPDATE(id, object->layer = layer);
}

int idlUIUpdateColor(int id, uint32_t rgba)
{
    idl_trace("idlUIUpdateColor(%d, 0x%08x)", id, rgba);
    UPDATE(id, object->rgba = rgba);
}

int idlUIUpdateImageProperties(int id, const char *file)
{
    idl_trace("idlUIUpdateImageProperties(%d, \"%s\")", id, file);
    UPDATE(id, replace(&object->file, file));
}

int idlUIUpdateLinePropertiesObject(int id, int x1, int y1, int x2, int y2, uint32_t rgba)
{
    idl_trace("idlUIUpdateLinePropertiesObject(%d, %d, %d, %d, %d, 0x%08x)", id, x1, y1, x2, y2, rgba);
    UPDATE(id, object->x = x1; object->y = y1; object->x2 = x2; object->y2 = y2; object->rgba = rgba;
           measureLine(object));
}

int idlUIUpdateTextProperties(int id, const char *text, const char *font, int fontHeight, uint32_t rgba)
{
    idl_trace("idlUIUpdateTextProperties(%d, \"%s\", \"%s\", %d, 0x%08x)", id, text, font, fontHeight, rgba);
    UPDATE(id, replace(&object->text, text); replace(&object->font, font); object->fontHeight = fontHeight;
           object->rgba = rgba; measureText(object));
}

int idlUIShowObject(int id)
{
    idl_trace("idlUIShowObject(%d)", id);
    UPDATE(id, object->visible = 1);
}

int idlUIHideObject(int id)
{
    idl_trace("idlUIHideObject(%d)", id);
    UPDATE(id, object->visible = 0);
}

static int size(int id, int height)
{
    struct object *object;
    int value = -1;

    pthread_mutex_lock(&lock);
    object = lookup(id);
    if (object != NULL)
        value = height ? object->height : object->width;
    pthread_mutex_unlock(&lock);
    return value;
}

int idlUIGetObjectWidth(int id)
{
    idl_trace("idlUIGetObjectWidth(%d)", id);
    return size(id, 0);
}

int idlUIGetObjectHeight(int id)
{
    idl_trace("idlUIGetObjectHeight(%d)", id);
    return size(id, 1);
}

int idlUIRemoveObject(int id)
{
    struct object **link, *object;

    idl_trace("idlUIRemoveObject(%d)", id);
    pthread_mutex_lock(&lock);
    for (link = &objects; *link != NULL; link = &(*link)->next)
        if ((*link)->id == id) {
            object = *link;
            *link = object->next;
            free(object->text);
            free(object->font);
            free(object->file);
            free(object);
            pthread_mutex_unlock(&lock);
            return 0;
        }
    pthread_mutex_unlock(&lock);
    return -1;
}

int idlUIRegisterCallbackMouseDown(int id, idl_mouse_callback callback)
{
    idl_trace("idlUIRegisterCallbackMouseDown(%d, %p)", id, (void *)callback);
    UPDATE(id, object->mouse[MOUSE_DOWN] = callback);
}

int idlUIUnregisterCallbackMouseDown(int id, idl_mouse_callback callback)
{
    idl_trace("idlUIUnregisterCallbackMouseDown(%d, %p)", id, (void *)callback);
    UPDATE(id, object->mouse[MOUSE_DOWN] = NULL);
}

int idlUIRegisterCallbackMouseUp(int id, idl_mouse_callback callback)
{
    idl_trace("idlUIRegisterCallbackMouseUp(%d, %p)", id, (void *)callback);
    UPDATE(id, object->mouse[MOUSE_UP] = callback);
}

int idlUIUnregisterCallbackMouseUp(int id, idl_mouse_callback callback)
{
    idl_trace("idlUIUnregisterCallbackMouseUp(%d, %p)", id, (void *)callback);
    UPDATE(id, object->mouse[MOUSE_UP] = NULL);
}

int idlUIRegisterCallbackMouseMove(int id, idl_mouse_callback callback)
{
    idl_trace("idlUIRegisterCallbackMouseMove(%d, %p)", id, (void *)callback);
    UPDATE(id, object->mouse[MOUSE_MOVE] = callback);
}

int idlUIUnregisterCallbackMouseMove(int id, idl_mouse_callback callback)
{
    idl_trace("idlUIUnregisterCallbackMouseMove(%d, %p)", id, (void *)callback);
    UPDATE(id, object->mouse[MOUSE_MOVE] = NULL);
}

int idlUIEventGetXCoord(const struct event *event)
{
    idl_trace("idlUIEventGetXCoord(%p)", (const void *)event);
    return event ? event->x : -1;
}

int idlUIEventGetYCoord(const struct event *event)
{
    idl_trace("idlUIEventGetYCoord(%p)", (const void *)event);
    return event ? event->y : -1;
}

int idlUIShowVirtualKeypad(void)
{
    idl_trace("idlUIShowVirtualKeypad()");
    return 0;
}

/* "touch down|up|move X Y": the topmost visible object holding the point (highest layer,
   then the latest) gets the event, if it has that callback; the objects below it never do. */
int idl_input_touch(const char *args)
{
    static const char *kinds[] = { "down", "up", "move" };
    struct object *object, *top = NULL;
    idl_mouse_callback callback = NULL;
    struct event event;
    char kind[8];
    int i;

    if (sscanf(args, "%7s %d %d", kind, &event.x, &event.y) != 3)
        return -1;
    for (i = 0; i < 3 && strcmp(kind, kinds[i]) != 0; i++)
        ;
    if (i == 3)
        return -1;
    pthread_mutex_lock(&lock);
    for (object = objects; object != NULL; object = object->next)
        if (object->visible && event.x >= object->x && event.x < object->x + object->width &&
            event.y >= object->y && event.y < object->y + object->height &&
            (top == NULL || object->layer > top->layer))
            top = object;
    if (top != NULL)
        callback = top->mouse[i];
    pthread_mutex_unlock(&lock);
    if (callback != NULL)
        callback(NULL, NULL, NULL, &event);
    return 0;
}

static long long now(void)
{
    struct timespec time;

    clock_gettime(CLOCK_MONOTONIC, &time);
    return time.tv_sec * 1000LL + time.tv_nsec / 1000000;
}

int idlUIRegisterCallbackTimer(int interval, idl_timer_callback callback)
{
    int i, id = -1;

    idl_trace("idlUIRegisterCallbackTimer(%d, %p)", interval, (void *)callback);
    if (interval <= 0 || callback == NULL)
        return -1;
    pthread_mutex_lock(&lock);
    for (i = 0; i < TIMERS && id < 0; i++)
        if (timers[i].id == 0) {
            timers[i] = (struct timer){ ++lastTimerId, interval, now() + interval, callback };
            id = timers[i].id;
        }
    pthread_mutex_unlock(&lock);
    return id;
}

int idlUIUnregisterCallbackTimer(int id)
{
    int i, found = 0;

    idl_trace("idlUIUnregisterCallbackTimer(%d)", id);
    pthread_mutex_lock(&lock);
    for (i = 0; i < TIMERS; i++)
        if (id != 0 && timers[i].id == id) {
            timers[i].id = 0;
            found = 1;
        }
    pthread_mutex_unlock(&lock);
    return found ? 0 : -1;
}

/* Calls each due timer on the caller's thread until idlUIStopMainLoop; a timer whose
   callback returns 0 is removed. */
int idlUIMainLoop(void)
{
    idl_timer_callback callback;
    int i, id;

    idl_trace("idlUIMainLoop()");
    running = 1;
    while (running) {
        for (i = 0; i < TIMERS && running; i++) {
            pthread_mutex_lock(&lock);
            id = timers[i].id;
            callback = timers[i].callback;
            if (id == 0 || timers[i].due > now())
                id = 0;
            else
                timers[i].due += timers[i].interval;
            pthread_mutex_unlock(&lock);
            if (id != 0 && callback(NULL) == 0) {
                pthread_mutex_lock(&lock);
                if (timers[i].id == id)
                    timers[i].id = 0;
                pthread_mutex_unlock(&lock);
            }
        }
        usleep(1000);
    }
    return 0;
}

int idlUIStopMainLoop(void)
{
    idl_trace("idlUIStopMainLoop()");
    running = 0;
    return 0;
}

int idlInitUIKeypad(void) { idl_trace("idlInitUIKeypad()"); return 0; }
int idlCleanupUIKeypad(void) { idl_trace("idlCleanupUIKeypad()"); return 0; }

int idlUIRegisterCallbackButton(idl_button_callback callback)
{
    idl_trace("idlUIRegisterCallbackButton(%p)", (void *)callback);
    button = callback;
    return 0;
}

int idlUIUnregisterCallbackButton(void)
{
    idl_trace("idlUIUnregisterCallbackButton()");
    button = NULL;
    return 0;
}

/* "key CODE", decimal or 0x hex: the button callback gets CODE. */
int idl_input_key(const char *args)
{
    idl_button_callback callback = button;
    char *end;
    long code;

    code = strncmp(args, "0x", 2) == 0 ? strtol(args + 2, &end, 16) : strtol(args, &end, 10);
    if (end == args || *end != '\0')
        return -1;
    if (callback != NULL)
        callback((int)code);
    return 0;
}

int idlInitUILED(int ledId)
{
    idl_trace("idlInitUILED(%d)", ledId);
    return ledId >= 0 && ledId < LEDS ? 0 : -1;
}

int idlCleanupUILED(int ledId)
{
    idl_trace("idlCleanupUILED(%d)", ledId);
    return ledId >= 0 && ledId < LEDS ? 0 : -1;
}

int idlUIGetLED(int ledId)
{
    idl_trace("idlUIGetLED(%d)", ledId);
    return ledId >= 0 && ledId < LEDS ? leds[ledId] : -1;
}

int idlUISetLED(int ledId, int state)
{
    idl_trace("idlUISetLED(%d, %d)", ledId, state);
    if (ledId < 0 || ledId >= LEDS)
        return -1;
    leds[ledId] = state;
    return 0;
}
