using System.Net.Sockets;

namespace MelteVan
{
	public partial class Communication
	{
		/// <summary>
		/// TcpClient Class
		/// </summary>
		public class TcpClient : System.Net.Sockets.TcpClient
		{
			private bool disposed = false;

			/// <summary>
			/// TCPClient Class default constructor
			/// </summary>
			public TcpClient()
			{
				// Both constructors run the same native init. In the hostname form the base
				// constructor connects first, so a failed connection throws before native init.
				NativeMethods.CommonInit();
				int ret = NativeMethods.idlInitComTcpClient();
				NativeMethods.HandleError(ret);
			}

			/// <summary>
			/// TCPClient Class constructor
			/// </summary>
			/// <param name="hostname">The hostname to connect to</param>
			/// <param name="port">The port to connect to</param>
			public TcpClient(string hostname, int port)
				: base(hostname, port)
			{
				NativeMethods.CommonInit();
				int ret = NativeMethods.idlInitComTcpClient();
				NativeMethods.HandleError(ret);
			}

			/// <summary>
			/// Releases the resources
			/// </summary>
			/// <param name="disposing">must be true to dispose the resources</param>
			protected override void Dispose(bool disposing)
			{
				// Base disposal closes the socket first. The flag limits the native cleanup to one
				// call.
				base.Dispose(disposing);
				if (!this.disposed)
				{
					if (disposing)
					{
					}

					int ret = NativeMethods.idlCleanupComTcpClient();
					NativeMethods.HandleError(ret);
				}

				disposed = true;
			}
		}
	}
}
