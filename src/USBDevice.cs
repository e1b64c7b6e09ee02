using System;
using System.IO;

namespace MelteVan
{
    public partial class Communication
    {
        /// <summary>
        /// USB device communication class.
        /// </summary>
        public class USBDevice : IDisposable
        {
            private bool disposed = false;
            private bool isOpen = false;
            private FileStream fileStream = null;
            private string devicePath = string.Empty;

            /// <summary>
            /// USB device constructor.
            /// </summary>
            /// <param name="portName">Port name.</param>
            public USBDevice(string portName)
            {
                NativeMethods.CommonInit();
                int ret = NativeMethods.idlInitComUsbDevice();
                NativeMethods.HandleError(ret);

                // The path is stored as given and is not opened until Open.
                this.devicePath = portName;
            }

            /// <summary>
            /// IsOpen property.
            /// </summary>
            public bool IsOpen
            {
                get { return this.isOpen; }
            }

            /// <summary>
            /// Dispose the ressources
            /// </summary>
            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            /// <summary>
            /// Dispose the ressources
            /// </summary>
            /// <param name="disposing">Indicates to disponse the resources.</param>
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

                    int ret = NativeMethods.idlCleanupComUsbDevice();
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
                this.fileStream = new FileStream(this.devicePath, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite);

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
                // The disposed stream stays referenced, so GetStream after Close returns a closed
                // stream, and Dispose disposes it again, which IDisposable allows.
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
            /// Returns available USB device port names.
            /// </summary>
            /// <returns>Returns an array of strings.</returns>
            public static string[] GetPortNames()
            {
                // Lists only ttyUSBD* paths, the set that USBHost.GetPortNames excludes.
                return Directory.GetFiles("/dev/", "ttyUSBD*");
            }
        }
    }   
}
