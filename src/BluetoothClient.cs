using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace MelteVan
{
	public partial class Communication
	{
		/// <summary>
		/// BluetoothClient Class
		/// </summary>
		public class BluetoothClient : IDisposable
		{
			/// <summary>
			/// The delegate handed to native code is kept in this field so it stays referenced
			/// while registered. Dispose drops it only after native cleanup.
			/// </summary>
			internal NativeMethods.CloseCallback closeCallback;

			private bool connected = false;
			private FileStream fileStream = null;
			private string deviceName = string.Empty;
			private bool disposed = false;

			/// <summary>
			/// BluetoothClient Class constructor
			/// </summary>
			public BluetoothClient()
			{
				NativeMethods.CommonInit();
				int ret = NativeMethods.idlInitComBtClient();
				NativeMethods.HandleError(ret);
			}

			/// <summary>
			/// BluetoothClient.Connected Property.
			/// </summary>
			public bool Connected
			{
				get { return this.connected; }
			}

			/// <summary>
			/// Finalizes an instance of the BluetoothClient Class.
			/// </summary>
			~BluetoothClient()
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
			/// <param name="disposing">must be true to dispose resources</param>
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

					int ret = NativeMethods.idlCleanupComBtClient();
					// The callback is released after the native cleanup call, so native code does
					// not hold a delegate that has become unreachable before cleanup.
					this.closeCallback = null;
					NativeMethods.HandleError(ret);
				}

				disposed = true;
			}

			/// <summary>
			/// Search for device by a certain duration and a max number of devices to discover.
			/// </summary>
			/// <param name="duration">Discover duration.</param>
			/// <param name="maxDevices">Max number of devices to discover.</param>
			/// <returns>Array of BluetoothDeviceInfo.</returns>
			public BluetoothDeviceInfo[] DiscoverDevices(int duration, int maxDevices)
			{
				int deviceCount;
				List<BluetoothDeviceInfo> deviceInfoList = new List<BluetoothDeviceInfo>();

				// The native call returns the number of devices found, and a result of 0 or less
				// yields an empty array.
				deviceCount = NativeMethods.idlComBtClientDiscover(duration, maxDevices);
				for (int i = 0; i < deviceCount; i++)
				{
					// The name and address are read into 128-character buffers, the same sizes
					// passed to the native call.
					StringBuilder name = new StringBuilder(128);
					StringBuilder address = new StringBuilder(128);
					NativeMethods.idlComBtClientGetDiscovered(i, name, 128, address, 128);

					BluetoothDeviceInfo deviceInfo = new BluetoothDeviceInfo();
					deviceInfo.DeviceName = name.ToString();
					deviceInfo.DeviceAddress = address.ToString();
					deviceInfoList.Add(deviceInfo);
				}

				return deviceInfoList.ToArray();
			}

			/// <summary>
			/// Connect to Bluetooth device without pin code.
			/// </summary>
			/// <param name="deviceInfo">BluetoothDeviceInfo object.</param>
			public void Connect(BluetoothDeviceInfo deviceInfo)
			{
				if (deviceInfo == null)
				{
					throw new ArgumentNullException("deviceInfo");
				}

				Connect(deviceInfo, null);
			}

			/// <summary>
			/// Connect to Bluetooth device with pin code.
			/// </summary>
			/// <param name="deviceInfo">BluetoothDeviceInfo object.</param>
			/// <param name="pin">Pin code.</param>
			public void Connect(BluetoothDeviceInfo deviceInfo, string pin)
			{
				if (deviceInfo == null)
				{
					throw new ArgumentNullException("deviceInfo");
				}

				// Only a zero return goes on to HID acceptance. Any other result returns silently
				// and leaves Connected unchanged.
				int ret = NativeMethods.idlComBtClientConnect(deviceInfo.DeviceAddress, pin);
				if (ret == 0)
				{
					// Polls up to 10 more times at 100 ms, about one second. If no pending HID
					// client appears in that time, nothing is accepted.
					int retry = 10;

					ret = NativeMethods.idlComBtHasPendingHidClients();
					while ((ret != 1) && (retry > 0))
					{
						System.Threading.Thread.Sleep(100);
						--retry;
						ret = NativeMethods.idlComBtHasPendingHidClients();
					}

					if (ret == 1)
					{
						ret = NativeMethods.idlComBtAcceptHidClient();
						Accept(ret);
					}
				}
			}

			/// <summary>
			/// Close file stream.
			/// </summary>
			public void Close()
			{
				if (this.fileStream != null)
				{
					this.fileStream.Close();
				}

				this.connected = false;
			}

			/// <summary>
			/// Returns underlying file stream.
			/// </summary>
			/// <returns></returns>
			public FileStream GetStream()
			{
				// Accept must have run first, because it sets the tty path this opens.
				this.fileStream = new FileStream(this.deviceName, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite);

				return this.fileStream;
			}

			/// <summary>
			/// Accepts BluetoothClient
			/// </summary>
			/// <param name="deviceId">Bluetooth device id.</param>
			internal void Accept(int deviceId)
			{
				// The device id becomes the tty suffix, so id 3 gives /dev/ttyBT3.
				this.deviceName = "/dev/ttyBT" + deviceId;
				NativeMethods.idlComConfigureTTY(this.deviceName);

				this.connected = true;
			}
		}
	}
}
