using System;
using System.Net;
using System.Net.Sockets;

namespace MelteVan
{
	public partial class Communication
	{
		/// <summary>
		/// TcpListener Class
		/// </summary>
		public class TcpListener : System.Net.Sockets.TcpListener, IDisposable
		{
			private bool disposed = false;

			/// <summary>
			/// TcpListener Class constructor
			/// </summary>
			/// <param name="address">The local IP address</param>
			/// <param name="port">The port on which to listen for incoming connection attempts</param>
			public TcpListener(IPAddress address, int port)
				: base(address, port)
			{
				// The base constructor does not start listening. That begins with Start().
				NativeMethods.CommonInit();
				int ret = NativeMethods.idlInitComTcpListener();
				NativeMethods.HandleError(ret);
			}

			/// <summary>
			/// Finalizes an instance of the TCPListener Class.
			/// </summary>
			~TcpListener()
			{
				Dispose(false);
			}

			/// <summary>
			/// Stops the listener and releases the resources
			/// </summary>
			public void Dispose()
			{
				Dispose(true);
				GC.SuppressFinalize(this);
			}

			/// <summary>
			/// Stops the listener and releases the resources
			/// </summary>
			/// <param name="disposing">must be true to dispose the resources</param>
			protected virtual void Dispose(bool disposing)
			{
				if (!this.disposed)
				{
					// The finalizer passes false, so Stop runs here only from Dispose().
					if (disposing)
					{
						Stop();
					}

					int ret = NativeMethods.idlCleanupComTcpListener();
					NativeMethods.HandleError(ret);
				}

				disposed = true;
			}
		}
	}
}
