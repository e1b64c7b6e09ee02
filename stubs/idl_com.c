/*
 * Stand-in for the printer firmware's native library (libidl): the communication ports. It
 * is not the firmware: the industrial ports keep their levels in the process, USB HID names
 * come from the input line "usb PATH NAME", and Bluetooth devices and clients from the
 * "bt ..." lines. A Bluetooth device's TTY is a pseudo-terminal whose far end, the remote
 * device, sends back what it receives.
 */
#define _GNU_SOURCE
#include <errno.h>
#include <pthread.h>
#include <pty.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <termios.h>
#include <unistd.h>
#include "idl.h"

#define INDUSTRIAL_PORTS 4
#define USB_PORTS 16
#define BT_DEVICES 16
#define BT_CLIENTS 64

typedef void (*idl_close_callback)(void);

struct usb_port {
    char *path, *name;
};

struct bt_device {
    char *name, *address, *pin;
};

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static int industrial[INDUSTRIAL_PORTS + 1];
static struct usb_port usb[USB_PORTS];
static struct bt_device devices[BT_DEVICES];
static int deviceCount, discovered, pendingHid, pendingClients, lastDeviceId;
static idl_close_callback closeCallbacks[BT_CLIENTS];

#define INIT_AND_CLEANUP(name)                                          \
    int idlInit##name(void) { idl_trace("idlInit" #name "()"); return 0; } \
    int idlCleanup##name(void) { idl_trace("idlCleanup" #name "()"); return 0; }

INIT_AND_CLEANUP(Communication)
INIT_AND_CLEANUP(ComSerial)
INIT_AND_CLEANUP(ComTcpClient)
INIT_AND_CLEANUP(ComTcpListener)
INIT_AND_CLEANUP(ComUsbHost)
INIT_AND_CLEANUP(ComUsbDevice)
INIT_AND_CLEANUP(ComIndustrial)
INIT_AND_CLEANUP(ComAutohunt)
INIT_AND_CLEANUP(ComBtClient)
INIT_AND_CLEANUP(ComBtListener)

int idlComIndustrialSetPort(int port, int signal)
{
    idl_trace("idlComIndustrialSetPort(%d, %d)", port, signal);
    if (port < 1 || port > INDUSTRIAL_PORTS)
        return -1;
    industrial[port] = signal != 0;
    return 0;
}

int idlComIndustrialGetPort(int port)
{
    idl_trace("idlComIndustrialGetPort(%d)", port);
    if (port < 1 || port > INDUSTRIAL_PORTS)
        return -1;
    return industrial[port];
}

int idlComUpdateDataLED(void)
{
    idl_trace("idlComUpdateDataLED()");
    return idlUISetLED(IDL_LED_DATA, 1);
}

/* The port at path, or with path NULL a free one; called with the lock held. */
static struct usb_port *findUsb(const char *path)
{
    int i;

    for (i = 0; i < USB_PORTS; i++)
        if (path == NULL ? usb[i].path == NULL : usb[i].path != NULL && strcmp(usb[i].path, path) == 0)
            return &usb[i];
    return NULL;
}

/* "usb PATH NAME": a HID device named NAME (the rest of the line) is on the port PATH. */
int idl_input_usb(const char *args)
{
    const char *space = strchr(args, ' ');
    struct usb_port *port;
    char *path;

    if (space == NULL || space == args || space[1] == '\0')
        return -1;
    path = strndup(args, space - args);
    pthread_mutex_lock(&lock);
    port = findUsb(path);
    if (port == NULL && (port = findUsb(NULL)) != NULL) {
        port->path = path;
        path = NULL;
    }
    if (port != NULL) {
        free(port->name);
        port->name = strdup(space + 1);
    }
    pthread_mutex_unlock(&lock);
    free(path);
    return port != NULL ? 0 : -1;
}

int idlComUsbGetHIDName(const char *port, char *name, int size)
{
    struct usb_port *found;

    idl_trace("idlComUsbGetHIDName(\"%s\", %d)", port, size);
    pthread_mutex_lock(&lock);
    found = port != NULL && size > 0 ? findUsb(port) : NULL;
    if (found != NULL)
        snprintf(name, size, "%s", found->name);
    pthread_mutex_unlock(&lock);
    return found != NULL ? 0 : -1;
}

/* "bt device NAME ADDRESS [PIN]" puts a device in range; "bt client" queues an incoming
   client; "bt close ID" closes the client ID from the far end. */
int idl_input_bt(const char *args)
{
    char name[128], address[64], pin[64] = "";
    idl_close_callback callback = NULL;
    int fields, id, result = 0;

    if (strcmp(args, "client") == 0) {
        pthread_mutex_lock(&lock);
        pendingClients++;
        pthread_mutex_unlock(&lock);
        return 0;
    }
    if (sscanf(args, "close %d", &id) == 1) {
        pthread_mutex_lock(&lock);
        if (id > 0 && id < BT_CLIENTS) {
            callback = closeCallbacks[id];
            closeCallbacks[id] = NULL;
        }
        pthread_mutex_unlock(&lock);
        if (callback == NULL)
            return -1;
        callback();
        return 0;
    }
    fields = sscanf(args, "device %127s %63s %63s", name, address, pin);
    if (fields < 2)
        return -1;
    pthread_mutex_lock(&lock);
    if (deviceCount < BT_DEVICES) {
        devices[deviceCount].name = strdup(name);
        devices[deviceCount].address = strdup(address);
        devices[deviceCount].pin = fields == 3 ? strdup(pin) : NULL;
        deviceCount++;
    } else {
        result = -1;
    }
    pthread_mutex_unlock(&lock);
    return result;
}

int idlComBtClientDiscover(int duration, int maxDevices)
{
    idl_trace("idlComBtClientDiscover(%d, %d)", duration, maxDevices);
    pthread_mutex_lock(&lock);
    discovered = deviceCount < maxDevices ? deviceCount : maxDevices;
    if (discovered < 0)
        discovered = 0;
    pthread_mutex_unlock(&lock);
    return discovered;
}

int idlComBtClientGetDiscovered(int index, char *name, int nameSize, char *address, int addressSize)
{
    int result = -1;

    idl_trace("idlComBtClientGetDiscovered(%d, %d, %d)", index, nameSize, addressSize);
    pthread_mutex_lock(&lock);
    if (index >= 0 && index < discovered && nameSize > 0 && addressSize > 0) {
        snprintf(name, nameSize, "%s", devices[index].name);
        snprintf(address, addressSize, "%s", devices[index].address);
        result = 0;
    }
    pthread_mutex_unlock(&lock);
    return result;
}

/* Succeeds for a device in range whose pin matches (a device without a pin takes any);
   the connected device then waits as a pending HID client. */
int idlComBtClientConnect(const char *address, const char *pin)
{
    int i, result = -1;

    idl_trace("idlComBtClientConnect(\"%s\", \"%s\")", address, pin ? pin : "(null)");
    pthread_mutex_lock(&lock);
    for (i = 0; i < deviceCount && result < 0; i++)
        if (address != NULL && strcmp(devices[i].address, address) == 0)
            result = devices[i].pin == NULL || (pin != NULL && strcmp(devices[i].pin, pin) == 0) ? 0 : -2;
    if (result == 0)
        pendingHid++;
    pthread_mutex_unlock(&lock);
    return result;
}

/* Takes one waiting client from the count and gives it a new device id, or -1. */
static int acceptClient(int *pending)
{
    int id = -1;

    pthread_mutex_lock(&lock);
    if (*pending > 0 && lastDeviceId + 1 < BT_CLIENTS) {
        (*pending)--;
        id = ++lastDeviceId;
    }
    pthread_mutex_unlock(&lock);
    return id;
}

static int hasPending(const int *pending)
{
    int result;

    pthread_mutex_lock(&lock);
    result = *pending > 0;
    pthread_mutex_unlock(&lock);
    return result;
}

int idlComBtHasPendingHidClients(void)
{
    idl_trace("idlComBtHasPendingHidClients()");
    return hasPending(&pendingHid);
}

int idlComBtAcceptHidClient(void)
{
    idl_trace("idlComBtAcceptHidClient()");
    return acceptClient(&pendingHid);
}

int idlComBtHasPendingClients(void)
{
    idl_trace("idlComBtHasPendingClients()");
    return hasPending(&pendingClients);
}

int idlComBtAcceptClient(void)
{
    idl_trace("idlComBtAcceptClient()");
    return acceptClient(&pendingClients);
}

int idlComBtRegisterCloseCallback(int id, idl_close_callback callback)
{
    idl_trace("idlComBtRegisterCloseCallback(%d, %p)", id, (void *)callback);
    if (id <= 0 || id >= BT_CLIENTS)
        return -1;
    pthread_mutex_lock(&lock);
    closeCallbacks[id] = callback;
    pthread_mutex_unlock(&lock);
    return 0;
}

/* The remote device: sends back whatever reaches it. */
static void *echo(void *argument)
{
    int master = (int)(intptr_t)argument;
    char buffer[512];
    ssize_t length;

    for (;;) {
        length = read(master, buffer, sizeof(buffer));
        if (length > 0) {
            if (write(master, buffer, length) < 0)
                break;
        } else if (length < 0 && errno != EIO && errno != EINTR) {
            break;
        } else {
            usleep(10000);
        }
    }
    close(master);
    return NULL;
}

/* Makes the device's TTY usable at path: a raw pseudo-terminal, path a link to its slave
   side, whose far end is the remote device. The slave stays open here so that the far end
   keeps running while the library opens and closes the path. */
int idlComConfigureTTY(const char *path)
{
    char slaveName[128];
    struct termios raw;
    pthread_t thread;
    int master, slave;

    idl_trace("idlComConfigureTTY(\"%s\")", path);
    if (path == NULL || openpty(&master, &slave, slaveName, NULL, NULL) < 0)
        return -1;
    tcgetattr(slave, &raw);
    cfmakeraw(&raw);
    tcsetattr(slave, TCSANOW, &raw);
    unlink(path);
    if (symlink(slaveName, path) < 0 || pthread_create(&thread, NULL, echo, (void *)(intptr_t)master) != 0) {
        close(master);
        close(slave);
        return -1;
    }
    pthread_detach(thread);
    return 0;
}
