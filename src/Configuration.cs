using System;
using System.Text;
using System.Collections;
using System.Threading;

namespace MelteVan
{
	/// <summary>
	/// Class to handle configuration parameters
	/// </summary>
	public class Configuration : IDisposable
	{
		private ConfigurationEventHandler eventHandler;

		private NativeMethods.ConfigurationCallback backendEventHandler;
		/// <summary>
		/// Counts queued events for the worker; it is created each time the worker starts. A Release
		/// while 64 are already counted throws, and BackendEvent catches and logs that.
		/// </summary>
		private Semaphore eventQueuePool;
		private Queue eventQueue = new Queue();
		private Queue eventQueueSync;
		private Thread worker;
		private NativeMethods.ConfigurationCallback configurationCallback;

		private bool disposed = false;

		/// <summary>
		/// Initializes a new instance of the Configuration Class. 
		/// </summary>
		public Configuration()
		{
			NativeMethods.CommonInit();
			NativeMethods.HandleError(NativeMethods.idlInitConfiguration());
	
			// Created once and kept in a field, so the delegate given to native code stays
			// referenced for the life of this instance.
			backendEventHandler = new NativeMethods.ConfigurationCallback(BackendEvent);
		}

		/// <summary>
		/// Raised when a configuration is updated
		/// </summary>
		public event ConfigurationEventHandler Updated
		{
			add
			{
				// The native callback, synchronized queue, semaphore and worker thread are set up
				// only when the first handler is added.
				if (eventHandler == null)
				{
					eventQueuePool = new Semaphore(0, 64);
					configurationCallback = backendEventHandler;
					NativeMethods.idlRegisterCallbackConfiguration(configurationCallback);

					eventQueueSync = Queue.Synchronized(eventQueue);

					worker = new Thread(new ThreadStart(Worker));
					worker.Start();
				}
				// Handlers combine, so each one added receives the updates.
				eventHandler += value;
			}
			remove
			{
				// Removing the last handler stops the worker. Removing any other delegate leaves
				// the remaining handlers attached.
				if (eventHandler != null && eventHandler - value == null)
				{
					NativeMethods.idlUnregisterCallbackConfiguration();
					configurationCallback = null;

					// A null entry is the worker's stop signal. The Release wakes the worker so
					// Join can return.
					eventQueueSync.Enqueue(null);
					eventQueuePool.Release(1);

					worker.Join();

					eventQueuePool.Close();
				}
				eventHandler -= value;
			}
		}

		/// <summary>
		/// Finalizes an instance of the Configuration Class.
		/// </summary>
		~Configuration()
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
		/// <param name="disposing">value indicates whether to dispose resources</param>
		protected virtual void Dispose(bool disposing)
		{
			if (!this.disposed)
			{
				if (disposing)
				{
				}

				// The same teardown as removing the handler, done when the instance is released
				// with a handler still attached.
				if (eventHandler != null)
				{
					NativeMethods.idlUnregisterCallbackConfiguration();
					configurationCallback = null;

					eventQueueSync.Enqueue(null);
					eventQueuePool.Release(1);

					worker.Join();

					eventQueuePool.Close();
				}

				NativeMethods.HandleError(NativeMethods.idlCleanupConfiguration());
			}

			disposed = true;
		}

		/// <summary>
		/// retrieve the value of a configuration parameter
		/// </summary>
		/// <param name="parameterName">The parameter name (e.g. "Communications,Serial,COM2,Baud Rate")</param>
		/// <returns>the parameter value</returns>
		public string GetParameter(string parameterName)
		{
			// The value is read into a 100-character buffer.
			StringBuilder data = new StringBuilder(100);
			int ret = NativeMethods.idlCfgGet(parameterName, data, 100);

			NativeMethods.HandleError(ret);
			return data.ToString();
		}

		/// <summary>
		/// store the value of a configuration parameter (string)
		/// </summary>
		/// <param name="parameterName">The parameter name (e.g. "Communications,Serial,COM2,Baud Rate")</param>
		/// <param name="parameterValue">The parameter value to be stored</param>
		public void SetParameter(string parameterName, string parameterValue)
		{
			int ret = NativeMethods.idlCfgSet(parameterName, parameterValue);
			NativeMethods.HandleError(ret);
		}

		/// <summary>
		/// store the value of a configuration parameter (integer)
		/// </summary>
		/// <param name="parameterName">The parameter name (e.g. "Communications,Serial,COM2,Baud Rate")</param>
		/// <param name="parameterValue">The parameter value to be stored</param>
		public void SetParameter(string parameterName, int parameterValue)
		{
			// The integer is stored in its string form, and GetParameter returns it as a string.
			int ret = NativeMethods.idlCfgSet(parameterName, parameterValue.ToString());
			NativeMethods.HandleError(ret);
		}

		/// <summary>
		/// read in a configuration file and store it into flash
		/// </summary>
		/// <param name="filename">the name of the configuration file</param>
		public void ReadFile(string filename)
		{
			int ret = NativeMethods.idlCfgImport(filename);
			NativeMethods.HandleError(ret);
		}

		/// <summary>
		/// save a configuration file from flash
		/// </summary>
		/// <param name="filename">the name of the configuration file</param>
		public void WriteFile(string filename)
		{
			int ret = NativeMethods.idlCfgExportAll(filename);
			NativeMethods.HandleError(ret);
		}

		/// <summary>
		/// The event handler for backend notification messages
		/// </summary>
		/// <param name="parameterName">The ID value of the configuration</param>
		internal void BackendEvent(string parameterName)
		{
			try
			{
				ConfigurationEventArgs args = new ConfigurationEventArgs();
				args.ParameterName = parameterName;

				// Runs on the native callback thread. It only queues the event, so handlers run on
				// the worker thread.
				eventQueueSync.Enqueue(args);
				eventQueuePool.Release(1);
			}
			catch
			{
				NativeMethods.idlLogWarning("System Event Exception");
			}
		}

		/// <summary>
		/// The worker thread to fire Event Callback in application context
		/// </summary>
		internal void Worker()
		{
			while (true)
			{
				eventQueuePool.WaitOne();
				// A wake with an empty queue is skipped.
				if (eventQueueSync.Count > 0)
				{
					ConfigurationEventArgs args = (ConfigurationEventArgs)eventQueueSync.Dequeue();

					if (args == null)
					{
						// Null is the stop marker queued by remove or Dispose.
						break;
					}

					if (eventHandler != null)
					{
						// Handlers run on this worker thread, one at a time, in the order events
						// arrived.
						eventHandler.Invoke(this, args);
					}
				}
			}
		}

		/// <summary>
		/// Configuration.Updated event EventArgs
		/// </summary>
		public class ConfigurationEventArgs : EventArgs
		{
			/// <summary>
			/// Initializes a new instance of ConfigurationEventArgs
			/// </summary>
			public ConfigurationEventArgs()
			{ 
			}

			/// <summary>
			/// Current configured setting
			/// </summary>
			public string ParameterName
			{
				get;
				set;
			}
		}

		/// <summary>
		/// Handler for the Configuration.Updated event
		/// </summary>
		/// <param name="sender">The configuration raising the event</param>
		/// <param name="e">The event arguments</param>
		public delegate void ConfigurationEventHandler(object sender, ConfigurationEventArgs e);
	}
}
