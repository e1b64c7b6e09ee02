/*
 * Stand-in for the printer firmware's native library (libidl): the configuration kept in
 * flash. It is not the firmware; the parameters live in the process, starting from the
 * factory values below.
 */
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include "idl.h"

typedef void (*idl_configuration_callback)(const char *parameterName);

struct parameter {
    char *name;
    char *value;
};

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static struct parameter *parameters;
static int count, capacity, loaded;
static idl_configuration_callback callback;

static struct parameter *find(const char *name)
{
    int i;

    for (i = 0; i < count; i++)
        if (strcmp(parameters[i].name, name) == 0)
            return &parameters[i];
    return NULL;
}

static void store(const char *name, const char *value)
{
    struct parameter *parameter = find(name);

    if (parameter == NULL) {
        if (count == capacity) {
            capacity = capacity ? capacity * 2 : 64;
            parameters = realloc(parameters, capacity * sizeof(*parameters));
        }
        parameter = &parameters[count++];
        parameter->name = strdup(name);
    } else {
        free(parameter->value);
    }
    parameter->value = strdup(value);
}

/* The factory values; called with the lock held. */
static void load(void)
{
    static const char *serial[][2] = {
        { "Baud Rate", "9600" }, { "Data Bits", "8" }, { "Parity", "None" }, { "Stop Bits", "1" },
        { "Flow Control,Hardware", "Disable" }, { "Flow Control,XON/XOFF To", "Disable" },
        { "Flow Control,XON/XOFF From", "Disable" },
    };
    char name[128];
    int port, i;

    if (loaded)
        return;
    loaded = 1;
    store("Printing,Media,Print Area,Media Width", "800");
    store("Printing,Media,Print Area,Media Length", "1200");
    store("Printing,Media,Print Area,Media Margin (X)", "24");
    for (port = 1; port <= 5; port++)
        for (i = 0; i < (int)(sizeof(serial) / sizeof(serial[0])); i++) {
            snprintf(name, sizeof(name), "Communications,Serial,COM%d,%s", port, serial[i][0]);
            store(name, serial[i][1]);
        }
    store("Communications,Bluetooth,Device Name", "Printer");
    store("Communications,Bluetooth,Passkey", "");
    store("Communications,Bluetooth,Discover", "Enable");
    store("Communications,Bluetooth,Reserve", "Disable");
    store("Communications,Bluetooth,Security", "Disable");
}

int idlInitConfiguration(void)
{
    idl_trace("idlInitConfiguration()");
    return 0;
}

int idlCleanupConfiguration(void)
{
    idl_trace("idlCleanupConfiguration()");
    return 0;
}

int idlCfgGet(const char *name, char *value, int size)
{
    struct parameter *parameter;

    idl_trace("idlCfgGet(\"%s\", %d)", name, size);
    pthread_mutex_lock(&lock);
    load();
    parameter = find(name);
    if (parameter != NULL && size > 0)
        snprintf(value, size, "%s", parameter->value);
    pthread_mutex_unlock(&lock);
    return parameter != NULL && size > 0 ? 0 : -1;
}

int idlCfgSet(const char *name, const char *value)
{
    idl_configuration_callback notify;

    idl_trace("idlCfgSet(\"%s\", \"%s\")", name, value);
    pthread_mutex_lock(&lock);
    load();
    store(name, value);
    notify = callback;
    pthread_mutex_unlock(&lock);
    if (notify != NULL)
        notify(name);
    return 0;
}

int idlCfgImport(const char *filename)
{
    char line[1024], *equals;
    FILE *file;

    idl_trace("idlCfgImport(\"%s\")", filename);
    file = fopen(filename, "r");
    if (file == NULL)
        return -1;
    while (fgets(line, sizeof(line), file) != NULL) {
        line[strcspn(line, "\r\n")] = '\0';
        equals = strchr(line, '=');
        if (equals == NULL)
            continue;
        *equals = '\0';
        idlCfgSet(line, equals + 1);
    }
    fclose(file);
    return 0;
}

int idlCfgExportAll(const char *filename)
{
    FILE *file;
    int i, failed;

    idl_trace("idlCfgExportAll(\"%s\")", filename);
    file = fopen(filename, "w");
    if (file == NULL)
        return -1;
    pthread_mutex_lock(&lock);
    load();
    for (i = 0; i < count; i++)
        fprintf(file, "%s=%s\n", parameters[i].name, parameters[i].value);
    pthread_mutex_unlock(&lock);
    failed = ferror(file);
    return fclose(file) != 0 || failed ? -1 : 0;
}

int idlRegisterCallbackConfiguration(idl_configuration_callback function)
{
    idl_trace("idlRegisterCallbackConfiguration(%p)", (void *)function);
    pthread_mutex_lock(&lock);
    callback = function;
    pthread_mutex_unlock(&lock);
    return 0;
}

int idlUnregisterCallbackConfiguration(void)
{
    idl_trace("idlUnregisterCallbackConfiguration()");
    pthread_mutex_lock(&lock);
    callback = NULL;
    pthread_mutex_unlock(&lock);
    return 0;
}
