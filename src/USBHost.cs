using System;
using System.IO;
using System.Text;
using System.Collections.Generic;

namespace MelteVan
{
    public partial class Communication
    {
        /// <summary>
        /// USB Host communications class.
        /// </summary>
        public class USBHost : IDisposable
        {
            private bool disposed = false;
            private string hidName = string.Empty;
            private bool isOpen = false;
            private FileStream fileStream = null;
            private string devicePath = string.Empty;

            /// <summary>
            /// USB Host constructor.
            /// </summary>
            /// <param name="portName">Port name.</param>
            public USBHost(string portName)
            {
                NativeMethods.CommonInit();
                int ret = NativeMethods.idlInitComUsbHost();
                NativeMethods.HandleError(ret);

                // The path is stored as given and is not opened until Open.
                this.devicePath = portName;

                // The HID name is read into a 100-character buffer. A failed lookup cleans up the
                // native host and goes to HandleError from the constructor.
                StringBuilder hidName = new StringBuilder(100);
                ret = NativeMethods.idlComUsbGetHIDName(portName, hidName, 100);
                try
                {
                    NativeMethods.HandleError(ret);
                }
                catch
                {
                    NativeMethods.idlCleanupComUsbHost();
                    throw;
                }
                this.hidName = hidName.ToString();
            }

            /// <summary>
            /// Human interface device name property.
            /// </summary>
            public string HIDName
            {
                get { return this.hidName; }
            }

            /// <summary>
            /// IsOpen property.
            /// </summary>
            public bool IsOpen
            {
                get { return this.isOpen; }
            }

            /// <summary>
            /// Dispose the resources
            /// </summary>
            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            /// <summary>
            /// Dispose the resources.
            /// </summary>
            /// <param name="disposing">Indicates to dispose the resources.</param>
            protected virtual void Dispose(bool disposing)
            {
                if (!this.disposed)
                {
                    if (disposing)
                    {
                    }

                    if (this.fileStream != null)
                    {
                        this.fileStream.Dispose();
                    }

                    int ret = NativeMethods.idlCleanupComUsbHost();
                    NativeMethods.HandleError(ret);
                }

                disposed = true;
            }

            /// <summary>
            /// Opens the connection.
            /// </summary>
            public void Open()
            {
                // isOpen becomes true only when the open succeeds. A failed open throws and leaves
                // it unchanged.
                this.fileStream = new FileStream(devicePath, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite);

                if (fileStream != null)
                {
                    this.isOpen = true;
                }
            }

            /// <summary>
            /// Closes the connection.
            /// </summary>
            public void Close()
            {
                // Close disposes the stream but keeps the reference, so GetStream afterwards
                // returns a closed stream, and Dispose disposes it again, which IDisposable
                // allows.
                if (this.fileStream != null)
                {
                    this.fileStream.Dispose();
                }

                this.isOpen = false;
            }

            /// <summary>
            /// Returns the underlying file stream.
            /// </summary>
            /// <returns></returns>
            public FileStream GetStream()
            {
                // Null until Open has been called.
                return this.fileStream;
            }

            /// <summary>
            /// Returns available USB host port names.
            /// </summary>
            /// <returns>Returns an array of strings.</returns>
            public static string[] GetPortNames()
            {
                string[] ports = Directory.GetFiles("/dev/", "ttyUSB*");
                List<string> extractedPorts = new List<string>();

                foreach (string port in ports)
                {
                    // remove ttyUSBD endpoints
                    if (string.Compare(port, 0, "/dev/ttyUSBD", 0, 12, true) != 0)
                    {
                        // The comparison ignores case over the first 12 characters, the length of
                        // "/dev/ttyUSBD". Those ports, which USBDevice.GetPortNames lists, are
                        // left out.
                        extractedPorts.Add(port);
                    }
                }

                return extractedPorts.ToArray();
            }
        }
    }
}
