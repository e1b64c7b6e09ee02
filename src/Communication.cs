using System;

namespace MelteVan
{
	/// <summary>
	/// Defines the different communication class.
	/// </summary>
	public partial class Communication : IDisposable
	{
		private bool disposed = false;

		/// <summary>
		/// Initializes a new instance of the Communication Class. 
		/// </summary>
		public Communication()
		{
			NativeMethods.CommonInit();
			// The constructor and Dispose pair the native init and cleanup calls, and each return
			// code is passed to HandleError.
			int ret = NativeMethods.idlInitCommunication();
			NativeMethods.HandleError(ret);
		}

		/// <summary>
		/// Finalizes an instance of the Communication Class. 
		/// </summary>
		~Communication()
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

				// Native cleanup runs from both Dispose and the finalizer, but the disposed flag
				// limits it to one call per instance.
				int ret = NativeMethods.idlCleanupCommunication();
				NativeMethods.HandleError(ret);
			}

			disposed = true;
		}
	}
}
