namespace MelteVan
{
	/// <summary>
	/// A Bluetooth device found by BluetoothClient.DiscoverDevices.
	/// </summary>
	public class BluetoothDeviceInfo
	{
		/// <summary>
		/// The name of the device.
		/// </summary>
		public string DeviceName { get; set; }

		/// <summary>
		/// The address of the device.
		/// </summary>
		public string DeviceAddress { get; set; }
	}
}
