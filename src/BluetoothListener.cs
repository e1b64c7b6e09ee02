using System;

namespace MelteVan
{
	public partial class Communication
	{
        /// <summary>
        /// Listener for Bluetooth connections.
        /// </summary>
		public class BluetoothListener : IDisposable
		{
			private BluetoothSecurity security = BluetoothSecurity.Disable;
			private string deviceName = string.Empty;
			private bool discover = true;
			private string passKey = string.Empty;
			private bool reserve = false;
			private bool disposed = false;

            /// <summary>
            /// Initialize BluetoothListener. Must call prior to using any functions.
            /// </summary>
			public BluetoothListener()
			{
				NativeMethods.CommonInit();
				int ret = NativeMethods.idlInitComBtListener();
				NativeMethods.HandleError(ret);

				// get BT configurations from flash if possible
				string setting = "";
				// Each optional setting is read in its own try, so a missing or failing parameter
				// keeps the field default and the remaining reads still run.
				Configuration config = new Configuration();

				try
				{
					setting = config.GetParameter("Communications,Bluetooth,Reserve");
					// Any value other than "Enable" leaves the flag false.
					this.reserve = (setting == "Enable");
				}
				catch
				{
				}

				try
				{
					this.passKey = config.GetParameter("Communications,Bluetooth,Passkey");
				}
				catch
				{
				}

				try
				{
					setting = config.GetParameter("Communications,Bluetooth,Discover");
					this.discover = (setting == "Enable");
				}
				catch
				{
				}

				// Device Name is the one required setting, so a failure here releases the
				// configuration and throws from the constructor after native init has already run.
				try
				{
					this.deviceName = config.GetParameter("Communications,Bluetooth,Device Name");
				}
				catch
				{
					config.Dispose();
					throw;
				}

				try
				{
					// If this read fails, setting keeps the value read for Discover, or its
					// empty initial value, and is tested below as it is.
					setting = config.GetParameter("Communications,Bluetooth,Security");
				}
				catch
				{
				}

				// Unrecognized strings fall back to Disable. The strings match the Security
				// setter, so stored values round-trip.
				this.security = BluetoothSecurity.Disable;
				if (setting == "Auth+Encrypt") this.security = BluetoothSecurity.AuthenticationEncrypt;
				else if (setting == "Authentication") this.security = BluetoothSecurity.Authentication;

				config.Dispose();
			}

			/// <summary>
			/// BluetoothListener Security property.
			/// </summary>
			public BluetoothSecurity Security
			{
				get
				{
					return this.security;
				}
				set
				{
					// Each setter updates the field before writing flash, so if SetParameter
					// throws, the field already holds the new value.
					this.security = value;

					string setting = "Disable";
					if (this.security == BluetoothSecurity.AuthenticationEncrypt) setting = "Auth+Encrypt";
					else if (this.security == BluetoothSecurity.Authentication) setting = "Authentication";
					
					Configuration config = new Configuration();
					config.SetParameter("Communications,Bluetooth,Security", setting);
					config.Dispose();
				}
			}

            /// <summary>
            /// Bluetooth device name.
            /// </summary>
			public string DeviceName
			{
				get
				{
					return this.deviceName;
				}
				set
				{
					this.deviceName = value;

					// Store to flash
					Configuration config = new Configuration();
					config.SetParameter("Communications,Bluetooth,Device Name", this.deviceName);
					config.Dispose();
				}
			}

            /// <summary>
            /// Bluetooth Discoverable property.
            /// </summary>
			public bool Discover
			{
				get
				{
					return this.discover;
				}
				set
				{
					this.discover = value;

					// Store to flash
					Configuration config = new Configuration();
					config.SetParameter("Communications,Bluetooth,Discover", this.discover == true ? "Enable" : "Disable");
					config.Dispose();
				}
			}

            /// <summary>
            /// Passkey for connection.
            /// </summary>
			public string Passkey
			{
				get
				{
					return this.passKey;
				}
				set
				{
					this.passKey = value;

					// Store to flash
					Configuration config = new Configuration();
					config.SetParameter("Communications,Bluetooth,Passkey", this.passKey);
					config.Dispose();
				}
			}

            /// <summary>
            /// Reserve the communications port until Bluetooth refresh property.
            /// </summary>
			public bool Reserve
			{
				get
				{
					return this.reserve;
				}
				set
				{
					this.reserve = value;

					// Store to flash
					Configuration config = new Configuration();
					config.SetParameter("Communications,Bluetooth,Reserve", this.reserve == true ? "Enable" : "Disable");
					config.Dispose();
				}
			}

			/// <summary>
			/// Finalizes an instance of the BluetoothListener Class.
			/// </summary>
			~BluetoothListener()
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

					int ret = NativeMethods.idlCleanupComBtListener();
					NativeMethods.HandleError(ret);
				}

				disposed = true;
			}

			/// <summary>
			/// Accepts a client connecting attempt.
			/// </summary>
			/// <returns></returns>
			public BluetoothClient AcceptBluetoothClient()
			{
				int deviceId = NativeMethods.idlComBtAcceptClient();

				// A result of -1 means no client is waiting. Null is returned and no
				// BluetoothClient is created.
				if (deviceId != -1)
				{
					BluetoothClient client = new BluetoothClient();
					client.Accept(deviceId);

					// The delegate is stored on the client so it outlives the native registration.
					// A native close then runs client.Close, which clears Connected.
					client.closeCallback = new NativeMethods.CloseCallback(client.Close);
					NativeMethods.idlComBtRegisterCloseCallback(deviceId, client.closeCallback);

					return client;
				}

				return null;
			}

			/// <summary>
			/// Check whether there are pending.
			/// </summary>
			/// <returns><c>true</c> if there are pending clients trying to connect; otherwise <c>false</c>.</returns>
			public bool Pending()
			{
				int ret;
				bool pending = false;

				ret = NativeMethods.idlComBtHasPendingClients();

				// Return values other than 0 and 1 report no pending client.
				if (ret == 0)
				{
					pending = false;
				}
				else if (ret == 1)
				{
					pending = true;
				}

				return pending;
			}
		}
	}
}
