namespace MelteVan
{
	/// <summary>
	/// The character encoding of text and barcode data.
	/// </summary>
	public enum CharacterEncoding
	{
		UTF8 = 0,
		ASCII7 = 1,
	}

	/// <summary>
	/// The printer's LEDs.
	/// </summary>
	public enum LEDId
	{
		Ready = 0,
		Data = 1,
		Error = 2,
	}

	/// <summary>
	/// The state of an LED.
	/// </summary>
	public enum LEDState
	{
		Off = 0,
		On = 1,
	}

	/// <summary>
	/// The security of Bluetooth connections.
	/// </summary>
	public enum BluetoothSecurity
	{
		Disable = 0,
		Authentication = 1,
		AuthenticationEncrypt = 2,
	}

	/// <summary>
	/// The result of a native command.
	/// </summary>
	public enum State
	{
		Success = 0,
		Failure = 1,
	}
}
