/*
 * Stand-in for the printer firmware's native library (libidl): system and logging, and
 * idlStubInput, through which the outside world (touch, keys, USB and Bluetooth devices)
 * reaches the stand-in. It is not the firmware; it lets the library's own code run here.
 */
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/wait.h>
#include "idl.h"

void idl_trace(const char *format, ...)
{
    va_list args;

    if (getenv("IDL_TRACE") == NULL)
        return;
    va_start(args, format);
    vfprintf(stderr, format, args);
    va_end(args);
    fputc('\n', stderr);
}

int idlLogWarning(const char *message)
{
    idl_trace("idlLogWarning(\"%s\")", message);
    fprintf(stderr, "warning: %s\n", message);
    return 0;
}

int idlCallSystemCommand(const char *command)
{
    int status;

    idl_trace("idlCallSystemCommand(\"%s\")", command);
    status = system(command);
    if (status == -1 || !WIFEXITED(status))
        return -1;
    return WEXITSTATUS(status);
}

static const struct {
    const char *word;
    int (*handler)(const char *args);
} inputs[] = {
    { "touch", idl_input_touch },
    { "key", idl_input_key },
    { "usb", idl_input_usb },
    { "bt", idl_input_bt },
};

void idlStubInput(const char *line)
{
    size_t i, length;

    idl_trace("idlStubInput(\"%s\")", line);
    for (i = 0; i < sizeof(inputs) / sizeof(inputs[0]); i++) {
        length = strlen(inputs[i].word);
        if (strncmp(line, inputs[i].word, length) == 0 && (line[length] == ' ' || line[length] == '\0')) {
            if (inputs[i].handler(line + length + (line[length] == ' ')) < 0)
                fprintf(stderr, "idlStubInput: bad line ignored: %s\n", line);
            return;
        }
    }
    fprintf(stderr, "idlStubInput: unknown line ignored: %s\n", line);
}
