using System;

namespace MelteVan
{
	public partial class Communication
	{
		/// <summary>
		/// IndustrialInterface Class
		/// </summary>
		public class IndustrialInterface : IDisposable
		{
			private bool disposed = false;

			/// <summary>
			/// IndustrialInterface class constructor
			/// </summary>
			public IndustrialInterface()
			{
				NativeMethods.CommonInit();
				int ret = NativeMethods.idlInitComIndustrial();
				NativeMethods.HandleError(ret);
			}

			/// <summary>
			/// Finalizes an instance of the IndustrialInterface Class. 
			/// </summary>
			~IndustrialInterface()
			{
				Dispose(false);
			}

			/// <summary>
			/// Releases the resources
			/// </summary>
			public void Dispose()
			{
				Dispose(true);
				GC.SuppressFinalize(this);
			}

			/// <summary>
			/// Releases the resources
			/// </summary>
			/// <param name="disposing"></param>
			protected virtual void Dispose(bool disposing)
			{
				if (!this.disposed)
				{
					if (disposing)
					{
					}

					int ret = NativeMethods.idlCleanupComIndustrial();
					NativeMethods.HandleError(ret);
				}

				disposed = true;
			}

			/// <summary>
			/// Sets the specified port number to the specified signal
			/// </summary>
			/// <param name="port">port number</param>
			/// <param name="signal">true raises signal, false lowers signal</param>
			public void SetPort(int port, bool signal)
			{
				// Convert.ToInt32 maps true to 1 and false to 0.
				NativeMethods.HandleError(NativeMethods.idlComIndustrialSetPort(port, Convert.ToInt32(signal)));
			}

			/// <summary>
			/// Queries whether the specified port signal is raised or lowered
			/// </summary>
			/// <param name="port">port number</param>
			/// <returns>true if signal raised, false otherwise</returns>
			public bool GetPort(int port)
			{
				int signalVal = 0;
				bool returnSignal = true;

				// A native result of 0 or 1 is the signal level, and any other value is an error
				// code passed to HandleError.
				signalVal = NativeMethods.idlComIndustrialGetPort(port);
				if (signalVal == 0)
				{
					returnSignal = false;
				}
				else if (signalVal == 1)
				{
					returnSignal = true;
				}
				else
				{
					// If HandleError returns without throwing, the method reports true, the
					// initial value.
					NativeMethods.HandleError(signalVal);
				}

				return returnSignal;
			}
		}
	}
}
