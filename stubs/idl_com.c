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

struct usb_port {
    char *path, *name;
};

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static int industrial[INDUSTRIAL_PORTS + 1];
static struct usb_port usb[USB_PORTS];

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

/* "usb PATH NAME": a HID device named NAME (the rest of the line) is on the port PATH. */
int idl_input_usb(const char *args)
{
    const char *space = strchr(args, ' ');
    int i, empty = -1;

    if (space == NULL || space == args || space[1] == '\0')
        return -1;
    pthread_mutex_lock(&lock);
    for (i = 0; i < USB_PORTS; i++) {
        if (usb[i].path != NULL && strncmp(usb[i].path, args, space - args) == 0 && usb[i].path[space - args] == '\0')
            break;
        if (usb[i].path == NULL && empty < 0)
            empty = i;
    }
    if (i == USB_PORTS && empty >= 0) {
        i = empty;
        usb[i].path = strndup(args, space - args);
    }
    if (i < USB_PORTS) {
        free(usb[i].name);
        usb[i].name = strdup(space + 1);
    }
    pthread_mutex_unlock(&lock);
    return i < USB_PORTS ? 0 : -1;
}

int idlComUsbGetHIDName(const char *port, char *name, int size)
{
    int i, found = -1;

    idl_trace("idlComUsbGetHIDName(\"%s\", %d)", port, size);
    pthread_mutex_lock(&lock);
    for (i = 0; i < USB_PORTS && found < 0; i++)
        if (usb[i].path != NULL && port != NULL && strcmp(usb[i].path, port) == 0 && size > 0) {
            snprintf(name, size, "%s", usb[i].name);
            found = 0;
        }
    pthread_mutex_unlock(&lock);
    return found;
}
