/*
 * Declares the managed signatures of the native library's functions in system, configuration,
 * drawing, UI and communication groups, plus the delegate types that native code calls back
 * through. Every import uses the Cdecl convention, and nearly all return an int that HandleError
 * turns into a PrinterException when it is negative. Most groups open and close their native part
 * with Init and Cleanup pairs. The drawing settings and render calls take no buffer or object
 * argument, so they act on state kept inside the native library. Any delegate handed to a register
 * call has to stay referenced for as long as native code may call it.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace MelteVan
{
	/// <summary>
	/// The entry points of the printer firmware's native library. Every class of this library
	/// reaches the printer through these declarations.
	/// </summary>
	internal static class NativeMethods
	{
		/// <summary>
		/// The runtime resolves this bare name by adding the platform's usual prefix and suffix,
		/// such as libidl.so on Linux, so the shared library must be on the loader's search path.
		/// </summary>
		private const string Library = "idl";

		/// <summary>
		/// Signature for mouse events; its last pointer is the kind of event handle that
		/// idlUIEventGetXCoord and idlUIEventGetYCoord take. The marshalled function pointer is
		/// valid only while the delegate is alive, so a registered instance must stay referenced
		/// until it is unregistered.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		internal delegate void Callback(IntPtr data, IntPtr evas, IntPtr evasObject, IntPtr ev);

		/// <summary>
		/// The Int32 this returns goes back to native code; idlUIRegisterCallbackTimer pairs the
		/// delegate with an interval.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		internal delegate Int32 TimerCallback(IntPtr data);

		/// <summary>
		/// Receives only a key code, so one handler serves every button registered through
		/// idlUIRegisterCallbackButton.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		internal delegate void ButtonCallback(Int32 keycode);

		/// <summary>
		/// Takes no arguments, so the device it fires for is fixed when it is registered, by the
		/// deviceId given to idlComBtRegisterCloseCallback.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		internal delegate void CloseCallback();

		/// <summary>
		/// The parameter name arrives as a native string, which the marshaller turns into a managed
		/// string before the handler runs.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		internal delegate void ConfigurationCallback(string parameterName);

		/// <summary>
		/// Runs before the first native init of every class. The native library sets itself up
		/// in its own init calls, so nothing is needed here.
		/// </summary>
		internal static void CommonInit()
		{
		}

		/// <summary>
		/// Throws a PrinterException for a negative native result; 0 and positive results pass.
		/// </summary>
		/// <param name="ret">The native result</param>
		internal static void HandleError(int ret)
		{
			// Only the sign decides. -1 throws, while 0 and positive results such as a rendered
			// width of 120 pass, so calls that return data can be checked by the same method.
			if (ret < 0)
			{
				// The code is appended in decimal, so a result of -5 gives a message ending in
				// "code -5".
				throw new PrinterException("The printer's native library failed with code " + ret);
			}
		}

		// System
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlLogWarning(string message);
		/// <summary>
		/// As with every string parameter here, the command is marshalled with the default ANSI
		/// setting, which .NET treats as UTF-8 on Unix systems. The native side sees the text as
		/// ending at its first null character.
		/// </summary>
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlCallSystemCommand(string command);

		// Configuration
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlInitConfiguration();
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlCleanupConfiguration();
		/// <summary>
		/// value is an output buffer that the native side writes into. size should not exceed the
		/// StringBuilder's Capacity, because the marshalled buffer has only that much room; for
		/// example, new StringBuilder(256) goes with a size of 256.
		/// </summary>
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlCfgGet(string parameterName, StringBuilder value, int size);
		/// <summary>
		/// Values travel only as text, so a typed value such as a baud rate of 19200 must be turned
		/// into the string "19200" before it reaches this call.
		/// </summary>
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlCfgSet(string parameterName, string value);
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlCfgImport(string filename);
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlCfgExportAll(string filename);
		/// <summary>
		/// The unregister call takes no argument, so it cannot single out one of several handlers.
		/// The registered delegate has to stay referenced until it is unregistered.
		/// </summary>
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlRegisterCallbackConfiguration(ConfigurationCallback callback);
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlUnregisterCallbackConfiguration();

		// Drawing
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlInitDrawing(int width, int height, int leftMargin);
		/// <summary>
		/// Cleanup, Clear, Select, Export and the two Mirror calls name an image buffer by id. The
		/// setting and Render calls that follow take no id at all.
		/// </summary>
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlCleanupDrawing(int imageBufferId);
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlClearDrawing(int imageBufferId);
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlSelectDrawing(int imageBufferId);
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlExportImageBuffer(int imageBufferId, string filename);
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlMirrorImageBufferVertical(int imageBufferId);
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlMirrorImageBufferHorizontal(int imageBufferId);
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlImageBufPngGen();
		/// <summary>
		/// Position, alignment, direction, magnification and clipping are each separate calls with
		/// plain ints, so they apply to native state rather than travelling as arguments of a
		/// render call.
		/// </summary>
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlSetPrintPosition(int x, int y);
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlSetAlignment(int alignment);
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlSetDirection(int direction);
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlSetMagnification(int widthMagnification, int heightMagnification);
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlSetClipping(int clipping);
		/// <summary>
		/// Both getters take no argument, so they report on the native library's current state and
		/// not on a named object.
		/// </summary>
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlGetRenderedWidth();
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlGetRenderedHeight();
		/// <summary>
		/// Takes a CharacterEncoding value as an int: 0 for UTF8 and 1 for ASCII7, as the enum
		/// declares.
		/// </summary>
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlSetTextCharEncoding(int encoding);
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlSetTextFont(string fontName);
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlSetTextSize(int height);
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlSetTextSlant(int slant);
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlSetTextSizeRatio(int widthEnlargement);
		/// <summary>
		/// Text goes in as bytes with an explicit length rather than as a string, so the caller's
		/// encoding decides the bytes. For example, "é" is two bytes in UTF-8, and the length must
		/// count bytes, not characters.
		/// </summary>
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlRenderText(byte[] data, int length);
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlRenderInlineFormText(byte[] data, int length, int startChar, int stopChar);
		/// <summary>
		/// The two delimiters are byte arrays like the data, so they go through the same byte-level
		/// encoding chosen by the caller rather than string marshalling.
		/// </summary>
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlRenderTextBox(byte[] data, int length, int boxWidth, int boxHeight, int boxLineWidth,
			int horizontalOffset, int verticalOffset, byte[] lineDelimiter, byte[] softDelimiter);
		/// <summary>
		/// The inline-form variants take the same leading arguments as the plain text and text-box
		/// calls, with startChar and stopChar added at the end.
		/// </summary>
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlRenderInlineFormTextBox(byte[] data, int length, int boxWidth, int boxHeight, int boxLineWidth,
			int horizontalOffset, int verticalOffset, byte[] lineDelimiter, byte[] softDelimiter, int startChar, int stopChar);
		/// <summary>
		/// A line takes both end points, while a box and an ellipse take only a size. Their
		/// placement must therefore come from native state, such as the position that
		/// idlSetPrintPosition sets.
		/// </summary>
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlRenderLine(int x1, int y1, int x2, int y2, int lineWidth);
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlRenderBox(int width, int height, int lineWidth);
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlRenderEllipse(int width, int height, int lineWidth);
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlRenderImage(string fileName);
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlSetBarcodeDefault();
		/// <summary>
		/// The barcode type is chosen by a name string, such as the example program's "CODE128".
		/// Like the text settings, the barcode settings take no object and apply to native state.
		/// </summary>
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlSelectBarcode(string type);
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlSetBarcodeHeight(int height);
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlSetBarcodeRatio(int barWidthWide, int barWidthNarrow);
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlSetBarcodeWidthMag(int widthEnlargement);
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlSetBarcodeFaultyDotAdj(int left, int right);
		/// <summary>
		/// Sets every property of the human-readable line in one call, with ten arguments from font
		/// name to vertical offset. Changing any one of them means passing all the others again.
		/// </summary>
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlSetBarcodeFont(string fontName, int height, int slant, int distance, int widthMagnification,
			int heightMagnification, int widthEnlargement, int alignment, int horizontalOffset, int verticalOffset);
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlSetBarcodeEnc(int encoding);
		/// <summary>
		/// This is the only barcode call that takes no argument at all; idlSetBarcodeFont carries
		/// the settings of the human-readable line.
		/// </summary>
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlSetBarcodeDisableText();
		/// <summary>
		/// Options are plain int pairs, and which option numbers exist is decided by the native
		/// library.
		/// </summary>
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlSetBarcodeOption(int option, int value);
		/// <summary>
		/// As with the text render calls, the data goes in as bytes together with its byte count.
		/// </summary>
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlRenderBarcode(byte[] data, int length);

		// UI
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern Int32 idlInitUI();
		/// <summary>
		/// Int32 in this block is the same type as int elsewhere, so these results can go through
		/// HandleError too. This cleanup takes a mode, which the canvas and keypad cleanups do not.
		/// </summary>
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern Int32 idlCleanupUI(Int32 mode);
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern Int32 idlInitUICanvas();
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern Int32 idlCleanupUICanvas();
		/// <summary>
		/// The size comes back as the return value itself, so it shares that value with error
		/// codes, which HandleError tells apart by sign.
		/// </summary>
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern Int32 idlUIGetWidth();
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern Int32 idlUIGetHeight();
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern Int32 idlUIGetTouch();
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern Int32 idlUIGetDisplay();
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern Int32 idlUIMainLoop();
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern Int32 idlUIStopMainLoop();
		/// <summary>
		/// The rectangle is given as x, y, width and height, the same order that the create and
		/// geometry-update calls use.
		/// </summary>
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern Int32 idlUISetDirtyArea(Int32 x, Int32 y, Int32 width, Int32 height);
		/// <summary>
		/// Each create call returns an Int32, and the update, show, hide, remove and size calls
		/// take an Int32 objectId. A negative create result is an error for HandleError.
		/// </summary>
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern Int32 idlUICreateImageObject(Int32 x, Int32 y, Int32 width, Int32 height, Int32 layer, string fileName);
		/// <summary>
		/// Colours are UInt32 values in the Color.RGBA layout. For example, new Color(255, 0, 0)
		/// gives 255 &lt;&lt; 24 | 0xff = 0xFF0000FF, opaque red.
		/// </summary>
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern Int32 idlUICreateLineObject(Int32 x1, Int32 y1, Int32 x2, Int32 y2, UInt32 rgba);
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern Int32 idlUICreateRectangleObject(Int32 x, Int32 y, Int32 width, Int32 height, UInt32 rgba);
		/// <summary>
		/// Unlike the drawing render calls, text objects take the string itself rather than a byte
		/// array, so here the marshaller does the encoding.
		/// </summary>
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern Int32 idlUICreateTextObject(Int32 x, Int32 y, Int32 width, Int32 height, Int32 layer, string data,
			string fontName, Int32 fontHeight, UInt32 rgba);
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern Int32 idlUIUpdateGeometry(Int32 objectId, Int32 x, Int32 y, Int32 width, Int32 height);
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern Int32 idlUIUpdateLayer(Int32 objectId, Int32 layer);
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern Int32 idlUIUpdateColor(Int32 objectId, UInt32 rgba);
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern Int32 idlUIUpdateImageProperties(Int32 objectId, string fileName);
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern Int32 idlUIUpdateLinePropertiesObject(Int32 objectId, Int32 x1, Int32 y1, Int32 x2, Int32 y2, UInt32 rgba);
		/// <summary>
		/// An update passes every text property again, the data, font, height and colour, in one
		/// call.
		/// </summary>
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern Int32 idlUIUpdateTextProperties(Int32 objectId, string data, string fontName, Int32 fontHeight, UInt32 rgba);
		/// <summary>
		/// Unlike idlGetRenderedWidth, these size getters name the object they measure.
		/// </summary>
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern Int32 idlUIGetObjectWidth(Int32 objectId);
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern Int32 idlUIGetObjectHeight(Int32 objectId);
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern Int32 idlUIShowObject(Int32 objectId);
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern Int32 idlUIHideObject(Int32 objectId);
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern Int32 idlUIRemoveObject(Int32 objectId);
		/// <summary>
		/// Mouse callbacks are registered per object, and the unregister calls also take the
		/// delegate. A delegate instance marshals to the same function pointer each time, so keep
		/// the registered instance in order to remove it.
		/// </summary>
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern Int32 idlUIRegisterCallbackMouseDown(Int32 objectId, Callback callback);
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern Int32 idlUIUnregisterCallbackMouseDown(Int32 objectId, Callback callback);
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern Int32 idlUIRegisterCallbackMouseUp(Int32 objectId, Callback callback);
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern Int32 idlUIUnregisterCallbackMouseUp(Int32 objectId, Callback callback);
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern Int32 idlUIRegisterCallbackMouseMove(Int32 objectId, Callback callback);
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern Int32 idlUIUnregisterCallbackMouseMove(Int32 objectId, Callback callback);
		/// <summary>
		/// These read the coordinates out of the ev pointer that a Callback receives.
		/// </summary>
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern Int32 idlUIEventGetXCoord(IntPtr ev);
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern Int32 idlUIEventGetYCoord(IntPtr ev);
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern Int32 idlUIShowVirtualKeypad();
		/// <summary>
		/// The timer is registered with an interval and a delegate, but it is unregistered by a
		/// timer id, an Int32 like the register call's result.
		/// </summary>
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern Int32 idlUIRegisterCallbackTimer(Int32 interval, TimerCallback callback);
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern Int32 idlUIUnregisterCallbackTimer(Int32 timerId);
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern Int32 idlInitUIKeypad();
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern Int32 idlCleanupUIKeypad();
		/// <summary>
		/// Only one button delegate is passed, and the unregister call takes none.
		/// </summary>
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern Int32 idlUIRegisterCallbackButton(ButtonCallback callback);
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern Int32 idlUIUnregisterCallbackButton();
		/// <summary>
		/// LED calls take an LEDId as an int (0 Ready, 1 Data, 2 Error), and idlUISetLED also takes
		/// an LEDState (0 Off, 1 On). idlUIGetLED returns the state as its result itself.
		/// </summary>
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern Int32 idlInitUILED(Int32 ledId);
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern Int32 idlCleanupUILED(Int32 ledId);
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern Int32 idlUIGetLED(Int32 ledId);
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern Int32 idlUISetLED(Int32 ledId, Int32 state);

		// Communication
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlInitCommunication();
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlCleanupCommunication();
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlInitComSerial();
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlCleanupComSerial();
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlInitComTcpClient();
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlCleanupComTcpClient();
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlInitComTcpListener();
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlCleanupComTcpListener();
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlInitComUsbHost();
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlCleanupComUsbHost();
		/// <summary>
		/// Copies the HID name for a port path into a caller-sized StringBuilder, under the same
		/// output-buffer rule as idlCfgGet.
		/// </summary>
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlComUsbGetHIDName(string portName, StringBuilder hidName, int size);
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlInitComUsbDevice();
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlCleanupComUsbDevice();
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlInitComIndustrial();
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlCleanupComIndustrial();
		/// <summary>
		/// Port and signal are plain ints. idlComIndustrialGetPort returns the signal as its
		/// result, so that value shares the return channel with error codes.
		/// </summary>
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlComIndustrialSetPort(int port, int signal);
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlComIndustrialGetPort(int port);
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlInitComAutohunt();
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlCleanupComAutohunt();
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlComUpdateDataLED();
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlInitComBtClient();
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlCleanupComBtClient();
		/// <summary>
		/// Discovery and reading its results are separate steps. idlComBtClientDiscover takes a
		/// duration and a device limit, then idlComBtClientGetDiscovered copies one entry, chosen
		/// by index, into two caller-sized buffers for the name and the address.
		/// </summary>
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlComBtClientDiscover(int duration, int maxDevices);
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlComBtClientGetDiscovered(int index, StringBuilder name, int nameSize, StringBuilder address, int addressSize);
		/// <summary>
		/// The address and PIN go as plain strings. The tests expect a wrong PIN to leave the
		/// client unconnected rather than throw.
		/// </summary>
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlComBtClientConnect(string address, string pin);
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlComBtHasPendingHidClients();
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlComBtAcceptHidClient();
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlComConfigureTTY(string path);
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlInitComBtListener();
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlCleanupComBtListener();
		/// <summary>
		/// Checking for a waiting client and accepting it are separate calls. The tests expect an
		/// accept with no client waiting to give null.
		/// </summary>
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlComBtHasPendingClients();
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlComBtAcceptClient();
		/// <summary>
		/// Registers a close handler for one device id. The CloseCallback has no arguments, so a
		/// separate delegate per device is what tells devices apart, and each must stay referenced
		/// while its device can close.
		/// </summary>
		[DllImport(Library, CallingConvention = CallingConvention.Cdecl)]
		internal static extern int idlComBtRegisterCloseCallback(int deviceId, CloseCallback callback);
	}
}
