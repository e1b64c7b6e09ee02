/*
 * Stand-in for the printer firmware's native library (libidl): the declarations that
 * its C files share. It is not the firmware; it lets the library's own code run here.
 */
#ifndef IDL_STUB_H
#define IDL_STUB_H

/* One line to stderr, the call's name and arguments, when IDL_TRACE is set. */
void idl_trace(const char *format, ...);

/* Handlers of the idlStubInput lines; each gets the text after the line's first word. */
int idl_input_touch(const char *args);
int idl_input_key(const char *args);
int idl_input_usb(const char *args);
int idl_input_bt(const char *args);

/* The display part's LEDs, which the communication part's data LED turns on. */
#define IDL_LED_DATA 1
int idlUISetLED(int ledId, int state);

#endif
