using System.Runtime.InteropServices;

/// <summary>
/// The outside world of the printer firmware's stand-in: a touch, a key, a USB or Bluetooth
/// device, one event a line.
/// </summary>
internal static class StandIn
{
    [DllImport("idl", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void idlStubInput(string line);
}
