using System;
using System.Collections.Generic;
using System.Threading;
using System.IO;
using System.Diagnostics;
using System.Net.Sockets;

namespace MelteVan
{
	public partial class Communication
	{
		/// <summary>
		/// Autohunt Class
		/// </summary>
		public class Autohunt : IDisposable
		{
			/// <summary>
			/// Milliseconds. The SwitchTimeout setter keeps waitDuration at a tenth of this, so the
			/// selected stream is polled about ten times before the hunt moves on.
			/// </summary>
			private int switchTimeout = 1000;
			private int waitDuration = 100;
			private List<Stream> streams = new List<Stream>();
			private Stream selectedStream = null;
			private bool disposed = false;

			/// <summary>
			/// Autohunt Class constructor
			/// </summary>
			public Autohunt()
			{
				NativeMethods.CommonInit();
				int ret = NativeMethods.idlInitComAutohunt();
				NativeMethods.HandleError(ret);
			}

			/// <summary>
			/// SwitchTimeout property
			/// </summary>
			public int SwitchTimeout
			{
				get { return this.switchTimeout; }
				set
				{
					this.switchTimeout = value;

					// For example, 1000 gives a 100 ms poll interval and 25 gives 2 ms. Values
					// below 10 are used directly as the interval.
					if (this.switchTimeout >= 10)
					{
						this.waitDuration = this.switchTimeout / 10;
					}
					else
					{
						this.waitDuration = this.switchTimeout;
					}
				}
			}

			/// <summary>
			/// SelectedStream property
			/// </summary>
			public Stream SelectedStream
			{
				get { return this.selectedStream; }
			}

			/// <summary>
			/// Finalizes an instance of the Autohunt Class.
			/// </summary>
			~Autohunt()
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

					int ret = NativeMethods.idlCleanupComAutohunt();
					NativeMethods.HandleError(ret);
				}

				disposed = true;
			}

			/// <summary>
			/// adds a stream of some type to the list
			/// </summary>
			/// <param name="stream">stream of some type</param>
			public void AddStream(Stream stream)
			{
				// One lock guards the list and the selected stream. Read holds it while it sleeps,
				// so adding, removing and writing wait until that Read returns.
				lock (this.streams)
				{
					// List.Add accepts the same stream twice, and Remove then drops only one
					// occurrence.
					this.streams.Add(stream);
				}
			}

			/// <summary>
			/// adds a stream of FileStream type to the list
			/// </summary>
			/// <param name="fileStream">stream of FileStream type</param>
			public void AddStream(FileStream fileStream)
			{
				lock (this.streams)
				{
					this.streams.Add(fileStream);
				}
			}

			/// <summary>
			/// adds a stream of NetworkStream type to the list
			/// </summary>
			/// <param name="networkStream">stream of NetworkStream type</param>
			public void AddStream(NetworkStream networkStream)
			{
				lock (this.streams)
				{
					this.streams.Add(networkStream);
				}
			}

			/// <summary>
			/// removes a stream of some type from the list
			/// </summary>
			/// <param name="stream">stream of some type</param>
			public void RemoveStream(Stream stream)
			{
				lock (this.streams)
				{
					this.streams.Remove(stream);
					// Clearing the selection makes the next Read hunt across the remaining
					// streams.
					if (this.selectedStream == stream)
					{
						this.selectedStream = null;
					}
				}
			}

			/// <summary>
			/// removes a stream of FileStream type from the list
			/// </summary>
			/// <param name="fileStream">stream of FileStream type</param>
			public void RemoveStream(FileStream fileStream)
			{
				lock (this.streams)
				{
					this.streams.Remove(fileStream);
					if (this.selectedStream == fileStream)
					{
						this.selectedStream = null;
					}
				}
			}

			/// <summary>
			/// removes a stream of NetworkStream type from the list
			/// </summary>
			/// <param name="networkStream">stream of NetworkStream type</param>
			public void RemoveStream(NetworkStream networkStream)
			{
				lock (this.streams)
				{
					this.streams.Remove(networkStream);
					if (this.selectedStream == networkStream)
					{
						this.selectedStream = null;
					}
				}
			}

			/// <summary>
			/// Reads a sequence of bytes from any stream available and advances the position within the streams.
			/// </summary>
			/// <param name="buffer">The buffer to write the data into.</param>
			/// <param name="offset">The byte offset in buffer at which to begin writing data from the stream.</param>
			/// <param name="count">The maximum number of bytes to read.</param>
			/// <returns>The total number of bytes read into the buffer. This might be less than the number of bytes requested if that many bytes are not currently available, or zero (0) if the end of the stream has been reached.</returns>
			public int Read(byte[] buffer, int offset, int count)
			{
				int readLen = 0;

				lock (this.streams)
				{
					// With no streams registered, Read returns 0 at once without sleeping.
					if (this.streams.Count > 0)
					{
						if (this.selectedStream != null)
						{
							long elapsedMilliseconds = 0;
							Stopwatch stopwatch = new Stopwatch();
							stopwatch.Start();

							readLen = ReadStream(this.selectedStream, buffer, offset, count);
							// Keep polling the stream that last gave data until it yields bytes or
							// SwitchTimeout elapses, so a short gap does not switch channels.
							while ((readLen <= 0) && (elapsedMilliseconds < this.switchTimeout))
							{
								Thread.Sleep(this.waitDuration);
								readLen = ReadStream(this.selectedStream, buffer, offset, count);

								// Calculate time in milliseconds
								elapsedMilliseconds = stopwatch.ElapsedTicks * 1000 / Stopwatch.Frequency;
							}
							stopwatch.Stop();
						}

						// The hunt tries each stream once in list order and selects the first that
						// returns data. The sleep after the loop runs only when none returned data.
						if (readLen <= 0)
						{
							foreach (Stream stream in this.streams)
							{
								readLen = ReadStream(stream, buffer, offset, count);
								if (readLen > 0)
								{
									this.selectedStream = stream;
									break;
								}
							}

							// Wait for a while if there is no channel data available
							if (readLen <= 0)
							{
								Thread.Sleep(this.switchTimeout);
							}
						}

						if (readLen > 0)
						{
							// ReadStream has already updated the LED on data, so a successful Read
							// updates it twice.
							UpdateDataLED();
						}
					}
				}

				return readLen;
			}

			/// <summary>
			/// Writes a sequence of all available streams of type Stream.
			/// </summary>
			/// <param name="buffer">The buffer to write the data into.</param>
			/// <param name="offset">The byte offset in buffer at which to begin writing data from the stream.</param>
			/// <param name="count">The maximum number of bytes to read.</param>
			/// <returns>The total number of bytes written from the buffer.</returns>
			public int Write(byte[] buffer, int offset, int count)
			{
				int writeLen = 0;

				lock (this.streams)
				{
					// Writes go only to the stream picked by the last successful Read. Before any
					// data arrives, or after that stream is removed, nothing is written and 0 is
					// returned.
					if ((this.selectedStream != null) && this.selectedStream.CanWrite)
					{
						this.selectedStream.Write(buffer, offset, count);
						// Stream.Write returns nothing, so the full count is reported. Exceptions
						// from the stream reach the caller.
						writeLen = count;

						if (writeLen > 0)
						{
							UpdateDataLED();
						}
					}
				}

				return writeLen;
			}

			/// <summary>
			/// Reads a sequence of bytes from stream and advances the position within the streams.
			/// </summary>
			/// <param name="buffer">The buffer to write the data into.</param>
			/// <param name="offset">The byte offset in buffer at which to begin writing data from the stream.</param>
			/// <param name="count">The maximum number of bytes to read.</param>
			/// <returns>The total number of bytes read into the buffer. This might be less than the number of bytes requested if that many bytes are not currently available, or zero (0) if the end of the stream has been reached.</returns>
			private int ReadStream(Stream stream, byte[] buffer, int offset, int count)
			{
				int read = 0;
				// Only streams whose runtime type name contains "SerialPort" take the
				// short-timeout path.
				string streamType = stream.GetType().ToString();

				// WORKAROUND
				// The SerialPort Read method times out after 30 seconds if the Timeout
				// property is set to 0. In order to prevent this from happening while
				// reading multiple streams, we will set the Timeout property to a non-0
				// value and handle any timeout exceptions internally when read() is called
				// on a SerialPort object.
				if (streamType.IndexOf("SerialPort") == -1)
				{
					// Other streams use their own timeout settings, so a blocking stream holds the
					// hunt, and the lock, until it returns.
					read = stream.Read(buffer, offset, count);
				}
				else
				{
					// This overwrites any ReadTimeout already set on the stream. A
					// TimeoutException after 10 ms counts as 0 bytes, so an idle port does not
					// stall the hunt.
					stream.ReadTimeout = 10;

					try
					{
						read = stream.Read(buffer, offset, count);
					}
					catch (TimeoutException)
					{
						// DO NOTHING
					}
				}

				if (read > 0)
				{
					UpdateDataLED();
				}

				return read;
			}

			/// <summary>
			/// Hunting data LED.
			/// </summary>
			internal void UpdateDataLED()
			{
				NativeMethods.idlComUpdateDataLED();
			}
		}
	}
}
