/*
 * Stand-in for the printer firmware's native library (libidl): the drawing buffers. It is
 * not the firmware and draws no pixels: each render call appends one line to the selected
 * buffer's listing, with the rendered size it computes, and where the printer writes a PNG
 * image idlExportImageBuffer writes the buffer's size and its listing as text.
 */
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include "idl.h"

struct buffer {
    int id, width, height, margin, generated;
    char *listing;
    size_t length;
    struct buffer *next;
};

static struct buffer *buffers, *selected;
static int lastId;

/* The current settings. */
static int x, y, alignment = 1, direction, widthMagnification = 1, heightMagnification = 1, clipping;
static int textEncoding, textSize = 12, textSlant, textRatio = 100;
static char textFont[128] = "Univers";
static char barcodeType[64];
static int barcodeHeight, barWide, barNarrow, barcodeMagnification, faultyLeft, faultyRight;
static int barcodeText, barcodeEncoding, options[8], optionSet[8];
static int barTextHeight, barTextSlant, barTextDistance, barTextWidthMag, barTextHeightMag;
static int barTextEnlargement, barTextAlignment, barTextX, barTextY;
static char barTextFont[128];
static int renderedWidth, renderedHeight;

static struct buffer *lookup(int id)
{
    struct buffer *buffer;

    for (buffer = buffers; buffer != NULL; buffer = buffer->next)
        if (buffer->id == id)
            return buffer;
    return NULL;
}

static void append(struct buffer *buffer, const char *format, ...)
{
    va_list args;
    int size;

    va_start(args, format);
    size = vsnprintf(NULL, 0, format, args);
    va_end(args);
    buffer->listing = realloc(buffer->listing, buffer->length + size + 1);
    va_start(args, format);
    vsnprintf(buffer->listing + buffer->length, size + 1, format, args);
    va_end(args);
    buffer->length += size;
}

/* Appends the render line's common part: its kind and the current placement settings. */
static int begin(const char *kind)
{
    if (selected == NULL)
        return -1;
    append(selected, "%s at %d,%d align %d direction %d magnification %dx%d clipping %d", kind, x, y,
           alignment, direction, widthMagnification, heightMagnification, clipping);
    return 0;
}

/* Ends the render line with the rendered size. */
static int finish(int width, int height)
{
    renderedWidth = width;
    renderedHeight = height;
    append(selected, " -> %dx%d\n", width, height);
    return 0;
}

static void appendData(const unsigned char *data, int length)
{
    int i;

    append(selected, " data \"");
    for (i = 0; i < length; i++)
        append(selected, data[i] >= 0x20 && data[i] < 0x7f && data[i] != '"' && data[i] != '\\' ? "%c" : "\\x%02x", data[i]);
    append(selected, "\"");
}

static void appendText(void)
{
    append(selected, " encoding %d font \"%s\" size %d slant %d ratio %d", textEncoding, textFont, textSize, textSlant, textRatio);
}

/* Text is drawn one character cell per byte: size high, size * ratio% wide. */
static int textWidth(int bytes)
{
    return bytes * textSize * textRatio / 100;
}

/* The bytes of inline formatted text that are printed: those outside start ... stop. */
static int printedBytes(const unsigned char *data, int length, int start, int stop)
{
    int i, printed = 0, command = 0;

    for (i = 0; i < length; i++) {
        if (!command && data[i] == start)
            command = 1;
        else if (command && data[i] == stop)
            command = 0;
        else if (!command)
            printed++;
    }
    return printed;
}

int idlInitDrawing(int width, int height, int leftMargin)
{
    struct buffer *buffer;

    idl_trace("idlInitDrawing(%d, %d, %d)", width, height, leftMargin);
    if (width <= 0 || height <= 0)
        return -1;
    buffer = calloc(1, sizeof(*buffer));
    buffer->id = ++lastId;
    buffer->width = width;
    buffer->height = height;
    buffer->margin = leftMargin;
    buffer->next = buffers;
    buffers = buffer;
    return buffer->id;
}

int idlCleanupDrawing(int id)
{
    struct buffer **link, *buffer;

    idl_trace("idlCleanupDrawing(%d)", id);
    for (link = &buffers; *link != NULL; link = &(*link)->next)
        if ((*link)->id == id) {
            buffer = *link;
            *link = buffer->next;
            if (selected == buffer)
                selected = NULL;
            free(buffer->listing);
            free(buffer);
            return 0;
        }
    return -1;
}

int idlSelectDrawing(int id)
{
    struct buffer *buffer = lookup(id);

    idl_trace("idlSelectDrawing(%d)", id);
    if (buffer == NULL)
        return -1;
    selected = buffer;
    return 0;
}

int idlClearDrawing(int id)
{
    struct buffer *buffer = lookup(id);

    idl_trace("idlClearDrawing(%d)", id);
    if (buffer == NULL)
        return -1;
    free(buffer->listing);
    buffer->listing = NULL;
    buffer->length = 0;
    buffer->generated = 0;
    selected = buffer;
    return 0;
}

static int mirror(int id, const char *axis)
{
    struct buffer *buffer = lookup(id);

    if (buffer == NULL)
        return -1;
    append(buffer, "mirror %s\n", axis);
    return 0;
}

int idlMirrorImageBufferVertical(int id)
{
    idl_trace("idlMirrorImageBufferVertical(%d)", id);
    return mirror(id, "vertical");
}

int idlMirrorImageBufferHorizontal(int id)
{
    idl_trace("idlMirrorImageBufferHorizontal(%d)", id);
    return mirror(id, "horizontal");
}

int idlImageBufPngGen(void)
{
    idl_trace("idlImageBufPngGen()");
    if (selected == NULL)
        return -1;
    selected->generated = 1;
    return 0;
}

int idlExportImageBuffer(int id, const char *filename)
{
    struct buffer *buffer = lookup(id);
    FILE *file;
    int failed;

    idl_trace("idlExportImageBuffer(%d, \"%s\")", id, filename);
    if (buffer == NULL || !buffer->generated)
        return -1;
    file = fopen(filename, "w");
    if (file == NULL)
        return -1;
    fprintf(file, "drawing %dx%d margin %d\n", buffer->width, buffer->height, buffer->margin);
    if (buffer->length > 0)
        fwrite(buffer->listing, 1, buffer->length, file);
    failed = ferror(file);
    return fclose(file) != 0 || failed ? -1 : 0;
}

int idlSetPrintPosition(int newX, int newY)
{
    idl_trace("idlSetPrintPosition(%d, %d)", newX, newY);
    x = newX;
    y = newY;
    return 0;
}

int idlSetAlignment(int newAlignment)
{
    idl_trace("idlSetAlignment(%d)", newAlignment);
    if (newAlignment < 1 || newAlignment > 9)
        return -1;
    alignment = newAlignment;
    return 0;
}

int idlSetDirection(int newDirection)
{
    idl_trace("idlSetDirection(%d)", newDirection);
    direction = newDirection;
    return 0;
}

int idlSetMagnification(int width, int height)
{
    idl_trace("idlSetMagnification(%d, %d)", width, height);
    widthMagnification = width;
    heightMagnification = height;
    return 0;
}

int idlSetClipping(int newClipping)
{
    idl_trace("idlSetClipping(%d)", newClipping);
    clipping = newClipping;
    return 0;
}

int idlGetRenderedWidth(void)
{
    idl_trace("idlGetRenderedWidth()");
    return renderedWidth;
}

int idlGetRenderedHeight(void)
{
    idl_trace("idlGetRenderedHeight()");
    return renderedHeight;
}

int idlSetTextCharEncoding(int encoding)
{
    idl_trace("idlSetTextCharEncoding(%d)", encoding);
    textEncoding = encoding;
    return 0;
}

int idlSetTextFont(const char *font)
{
    idl_trace("idlSetTextFont(\"%s\")", font);
    if (font == NULL)
        return -1;
    snprintf(textFont, sizeof(textFont), "%s", font);
    return 0;
}

int idlSetTextSize(int size)
{
    idl_trace("idlSetTextSize(%d)", size);
    textSize = size;
    return 0;
}

int idlSetTextSlant(int slant)
{
    idl_trace("idlSetTextSlant(%d)", slant);
    textSlant = slant;
    return 0;
}

int idlSetTextSizeRatio(int ratio)
{
    idl_trace("idlSetTextSizeRatio(%d)", ratio);
    textRatio = ratio;
    return 0;
}

int idlRenderText(const unsigned char *data, int length)
{
    idl_trace("idlRenderText(%d bytes)", length);
    if (begin("text") < 0)
        return -1;
    appendText();
    appendData(data, length);
    return finish(textWidth(length), textSize);
}

int idlRenderInlineFormText(const unsigned char *data, int length, int start, int stop)
{
    idl_trace("idlRenderInlineFormText(%d bytes, 0x%02x, 0x%02x)", length, start, stop);
    if (begin("inline text") < 0)
        return -1;
    appendText();
    append(selected, " format 0x%02x 0x%02x", start, stop);
    appendData(data, length);
    return finish(textWidth(printedBytes(data, length, start, stop)), textSize);
}

static int renderTextBox(const char *kind, int boxWidth, int boxHeight,
                         int lineWidth, int offsetX, int offsetY, const unsigned char *lineDelimiter,
                         const unsigned char *softDelimiter)
{
    if (begin(kind) < 0)
        return -1;
    appendText();
    append(selected, " box %dx%d line %d offset %d,%d delimiters 0x%02x 0x%02x", boxWidth, boxHeight, lineWidth,
           offsetX, offsetY, lineDelimiter ? lineDelimiter[0] : 0, softDelimiter ? softDelimiter[0] : 0);
    return 0;
}

int idlRenderTextBox(const unsigned char *data, int length, int boxWidth, int boxHeight, int lineWidth,
                     int offsetX, int offsetY, const unsigned char *lineDelimiter, const unsigned char *softDelimiter)
{
    idl_trace("idlRenderTextBox(%d bytes, %d, %d, %d, %d, %d)", length, boxWidth, boxHeight, lineWidth, offsetX, offsetY);
    if (renderTextBox("text box", boxWidth, boxHeight, lineWidth, offsetX, offsetY, lineDelimiter, softDelimiter) < 0)
        return -1;
    appendData(data, length);
    return finish(boxWidth, boxHeight);
}

int idlRenderInlineFormTextBox(const unsigned char *data, int length, int boxWidth, int boxHeight, int lineWidth,
                               int offsetX, int offsetY, const unsigned char *lineDelimiter,
                               const unsigned char *softDelimiter, int start, int stop)
{
    idl_trace("idlRenderInlineFormTextBox(%d bytes, %d, %d, %d, %d, %d, 0x%02x, 0x%02x)", length, boxWidth, boxHeight,
              lineWidth, offsetX, offsetY, start, stop);
    if (renderTextBox("inline text box", boxWidth, boxHeight, lineWidth, offsetX, offsetY, lineDelimiter, softDelimiter) < 0)
        return -1;
    append(selected, " format 0x%02x 0x%02x", start, stop);
    appendData(data, length);
    return finish(boxWidth, boxHeight);
}

int idlRenderLine(int x1, int y1, int x2, int y2, int lineWidth)
{
    idl_trace("idlRenderLine(%d, %d, %d, %d, %d)", x1, y1, x2, y2, lineWidth);
    if (begin("line") < 0)
        return -1;
    append(selected, " from %d,%d to %d,%d width %d", x1, y1, x2, y2, lineWidth);
    return finish(abs(x2 - x1) + lineWidth, abs(y2 - y1) + lineWidth);
}

int idlRenderBox(int width, int height, int lineWidth)
{
    idl_trace("idlRenderBox(%d, %d, %d)", width, height, lineWidth);
    if (begin("box") < 0)
        return -1;
    append(selected, " size %dx%d line %d", width, height, lineWidth);
    return finish(width, height);
}

int idlRenderEllipse(int width, int height, int lineWidth)
{
    idl_trace("idlRenderEllipse(%d, %d, %d)", width, height, lineWidth);
    if (begin("ellipse") < 0)
        return -1;
    append(selected, " size %dx%d line %d", width, height, lineWidth);
    return finish(width, height);
}

static unsigned long bigEndian(const unsigned char *bytes)
{
    return (unsigned long)bytes[0] << 24 | bytes[1] << 16 | bytes[2] << 8 | bytes[3];
}

static long littleEndian(const unsigned char *bytes)
{
    return (long)(int)((unsigned)bytes[3] << 24 | bytes[2] << 16 | bytes[1] << 8 | bytes[0]);
}

/* Reads the image size from a PNG or BMP file's header. */
int idlRenderImage(const char *fileName)
{
    unsigned char header[26];
    long width, height;
    size_t length = 0;
    FILE *file;

    idl_trace("idlRenderImage(\"%s\")", fileName);
    file = fileName ? fopen(fileName, "rb") : NULL;
    if (file == NULL)
        return -1;
    length = fread(header, 1, sizeof(header), file);
    fclose(file);
    if (length >= 24 && memcmp(header, "\x89PNG\r\n\x1a\n", 8) == 0) {
        width = bigEndian(header + 16);
        height = bigEndian(header + 20);
    } else if (length >= 26 && header[0] == 'B' && header[1] == 'M') {
        width = littleEndian(header + 18);
        height = labs(littleEndian(header + 22));
    } else {
        return -2;
    }
    if (begin("image") < 0)
        return -1;
    append(selected, " file \"%s\"", fileName);
    return finish(width, height);
}

int idlSetBarcodeDefault(void)
{
    idl_trace("idlSetBarcodeDefault()");
    barcodeType[0] = '\0';
    barcodeHeight = 100;
    barWide = 3;
    barNarrow = 1;
    barcodeMagnification = 1;
    faultyLeft = faultyRight = 0;
    barcodeText = 0;
    barcodeEncoding = 0;
    memset(optionSet, 0, sizeof(optionSet));
    return 0;
}

int idlSelectBarcode(const char *type)
{
    idl_trace("idlSelectBarcode(\"%s\")", type);
    if (type == NULL || type[0] == '\0')
        return -1;
    snprintf(barcodeType, sizeof(barcodeType), "%s", type);
    return 0;
}

int idlSetBarcodeHeight(int height)
{
    idl_trace("idlSetBarcodeHeight(%d)", height);
    barcodeHeight = height;
    return 0;
}

int idlSetBarcodeRatio(int wide, int narrow)
{
    idl_trace("idlSetBarcodeRatio(%d, %d)", wide, narrow);
    barWide = wide;
    barNarrow = narrow;
    return 0;
}

int idlSetBarcodeWidthMag(int magnification)
{
    idl_trace("idlSetBarcodeWidthMag(%d)", magnification);
    barcodeMagnification = magnification;
    return 0;
}

int idlSetBarcodeFaultyDotAdj(int left, int right)
{
    idl_trace("idlSetBarcodeFaultyDotAdj(%d, %d)", left, right);
    faultyLeft = left;
    faultyRight = right;
    return 0;
}

int idlSetBarcodeFont(const char *font, int height, int slant, int distance, int widthMag, int heightMag,
                      int enlargement, int textAlignment, int offsetX, int offsetY)
{
    idl_trace("idlSetBarcodeFont(\"%s\", %d, %d, %d, %d, %d, %d, %d, %d, %d)", font, height, slant, distance,
              widthMag, heightMag, enlargement, textAlignment, offsetX, offsetY);
    snprintf(barTextFont, sizeof(barTextFont), "%s", font ? font : "");
    barTextHeight = height;
    barTextSlant = slant;
    barTextDistance = distance;
    barTextWidthMag = widthMag;
    barTextHeightMag = heightMag;
    barTextEnlargement = enlargement;
    barTextAlignment = textAlignment;
    barTextX = offsetX;
    barTextY = offsetY;
    barcodeText = 1;
    return 0;
}

int idlSetBarcodeEnc(int encoding)
{
    idl_trace("idlSetBarcodeEnc(%d)", encoding);
    barcodeEncoding = encoding;
    return 0;
}

int idlSetBarcodeDisableText(void)
{
    idl_trace("idlSetBarcodeDisableText()");
    barcodeText = 0;
    return 0;
}

int idlSetBarcodeOption(int option, int value)
{
    idl_trace("idlSetBarcodeOption(%d, %d)", option, value);
    /* No option of the printer takes a negative value. */
    if (option < 1 || option > 7 || value < 0)
        return -1;
    options[option] = value;
    optionSet[option] = 1;
    return 0;
}

/* Each data byte takes two wide and three narrow bars, widened by the width magnification;
   the human-readable line adds its distance and height below the bars. */
int idlRenderBarcode(const unsigned char *data, int length)
{
    int option, height = barcodeHeight;

    idl_trace("idlRenderBarcode(%d bytes)", length);
    if (barcodeType[0] == '\0' || begin("barcode") < 0)
        return -1;
    append(selected, " type \"%s\" height %d ratio %d:%d magnification %d faulty dots %d,%d", barcodeType,
           barcodeHeight, barWide, barNarrow, barcodeMagnification, faultyLeft, faultyRight);
    if (barcodeText) {
        append(selected, " text font \"%s\" height %d slant %d distance %d magnification %dx%d enlargement %d"
               " align %d offset %d,%d encoding %d", barTextFont, barTextHeight, barTextSlant, barTextDistance,
               barTextWidthMag, barTextHeightMag, barTextEnlargement, barTextAlignment, barTextX, barTextY,
               barcodeEncoding);
        height += barTextDistance + barTextHeight;
    } else {
        append(selected, " text off");
    }
    for (option = 1; option <= 7; option++)
        if (optionSet[option])
            append(selected, " option %d=%d", option, options[option]);
    appendData(data, length);
    return finish(length * (2 * barWide + 3 * barNarrow) * barcodeMagnification, height);
}
