/*
 * Opens a serial port through the framework base class, then applies settings stored in
 * Configuration when the port path is /dev/ttyS0 to /dev/ttyS4, mapped to the keys COM1 to COM5.
 * The settings are baud rate, data bits, parity, stop bits and the handshake mode. Any exception
 * while reading them is logged as a warning rather than thrown. Dispose runs native serial cleanup
 * once, and GetPortNames lists /dev/ttyS* device files.
 */
using System;
using System.IO;
using System.IO.Ports;

namespace MelteVan
{
	public partial class Communication
	{
		/// <summary>
		/// SerialPort Class
		/// </summary>
		public class SerialPort : System.IO.Ports.SerialPort
		{
			/// <summary>
			/// Ensures idlCleanupComSerial runs only on the first Dispose call.
			/// </summary>
			private bool disposed = false;

			/// <summary>
			/// SerialPort Class constructor
			/// </summary>
			/// <param name="portName">The port to use (for example, COM1)</param>
			public SerialPort(string portName)
				: base(portName)
			{
				NativeMethods.CommonInit();
				int ret = NativeMethods.idlInitComSerial();
				NativeMethods.HandleError(ret);

				string internalName = string.Empty;
				// Any other port name leaves internalName empty, so no configuration is read and
				// the base class defaults stay.
				switch (portName)
				{
					case "/dev/ttyS0": internalName = "COM1"; break;
					case "/dev/ttyS1": internalName = "COM2"; break;
					case "/dev/ttyS2": internalName = "COM3"; break;
					case "/dev/ttyS3": internalName = "COM4"; break;
					case "/dev/ttyS4": internalName = "COM5"; break;
				}

				if (internalName.Length != 0)
				{
					Configuration configuration = new Configuration();
					// Settings are applied in order, and the first exception stops the rest, so
					// earlier settings stay applied and later ones keep their previous values.
					try
					{
						string strParam;
						strParam = configuration.GetParameter("Communications,Serial," + internalName + ",Baud Rate");
						this.BaudRate = int.Parse(strParam);

						strParam = configuration.GetParameter("Communications,Serial," + internalName + ",Data Bits");
						this.DataBits = int.Parse(strParam);

						strParam = configuration.GetParameter("Communications,Serial," + internalName + ",Parity");
						// A value other than these three leaves Parity unchanged.
						switch (strParam)
						{
							case "Even": this.Parity = System.IO.Ports.Parity.Even; break;
							case "Odd": this.Parity = System.IO.Ports.Parity.Odd; break;
							case "None": this.Parity = System.IO.Ports.Parity.None; break;
						}

						strParam = configuration.GetParameter("Communications,Serial," + internalName + ",Stop Bits");
						switch (strParam)
						{
							case "1": this.StopBits = System.IO.Ports.StopBits.One; break;
							case "2": this.StopBits = System.IO.Ports.StopBits.Two; break;
						}

						bool hardware = false;
						bool software = false;

						strParam = configuration.GetParameter("Communications,Serial," + internalName + ",Flow Control,Hardware");
						if (strParam == "Enable")
						{
							hardware = true;
						}

						// Either XON/XOFF direction enables software flow control. The From key is
						// read only when To is not "Enable".
						strParam = configuration.GetParameter("Communications,Serial," + internalName + ",Flow Control,XON/XOFF To");
						if (strParam == "Enable")
						{
							software = true;
						}
						else
						{
							strParam = configuration.GetParameter("Communications,Serial," + internalName + ",Flow Control,XON/XOFF From");
							if (strParam == "Enable")
							{
								software = true;
							}
						}

						// For example, Hardware "Enable" and To "Enable" give
						// RequestToSendXOnXOff.
						if (hardware == true && software == true)
						{
							this.Handshake = System.IO.Ports.Handshake.RequestToSendXOnXOff;
						}
						else if (hardware == true && software == false)
						{
							this.Handshake = System.IO.Ports.Handshake.RequestToSend;
						}
						else if (hardware == false && software == true)
						{
							this.Handshake = System.IO.Ports.Handshake.XOnXOff;
						}
						else
						{
							this.Handshake = System.IO.Ports.Handshake.None;
						}
					}
					catch (Exception configException)
					{
						NativeMethods.idlLogWarning("SerialPort() failed configure " + configException.Message);
					}
					// Runs whether or not the catch was taken, so the configuration is released on
					// both paths.
					configuration.Dispose();
				}
			}

			/// <summary>
			/// close the serial port
			/// </summary>
			/// <param name="disposing">must be true to dispose the resources</param>
			protected override void Dispose(bool disposing)
			{
				// Runs on every call, before the disposed check.
				base.Dispose(disposing);
				if (!this.disposed)
				{
					if (disposing)
					{
					}

					int ret = NativeMethods.idlCleanupComSerial();
					NativeMethods.HandleError(ret);
				}

				disposed = true;
			}

			/// <summary>
			/// Returns a list of serial ports on the system
			/// </summary>
			/// <returns></returns>
			public new static string[] GetPortNames()
			{
				// Returns full paths such as /dev/ttyS0, the same form the constructor maps, not
				// COM names.
				return Directory.GetFiles("/dev/", "ttyS*");
			}
		}
	}
}
