namespace MelteVan
{
	/// <summary>
	/// A colour of the display, 8 bits each for red, green, blue and alpha.
	/// </summary>
	public struct Color
	{
		/// <summary>
		/// Initializes an opaque Color (alpha 255).
		/// </summary>
		/// <param name="r">Red, 0 to 255</param>
		/// <param name="g">Green, 0 to 255</param>
		/// <param name="b">Blue, 0 to 255</param>
		public Color(byte r, byte g, byte b)
		{
			this.RGBA = ((uint)r << 24) | ((uint)g << 16) | ((uint)b << 8) | 0xff;
		}

		/// <summary>
		/// The colour as one value: red in the highest byte, then green, blue and alpha.
		/// </summary>
		public uint RGBA { get; set; }
	}
}
