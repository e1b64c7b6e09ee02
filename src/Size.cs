namespace MelteVan
{
	/// <summary>
	/// A size in pixels.
	/// </summary>
	public struct Size
	{
		/// <summary>
		/// Initializes a new Size.
		/// </summary>
		/// <param name="width">The width</param>
		/// <param name="height">The height</param>
		public Size(int width, int height)
		{
			this.Width = width;
			this.Height = height;
		}

		/// <summary>
		/// The width.
		/// </summary>
		public int Width { get; set; }

		/// <summary>
		/// The height.
		/// </summary>
		public int Height { get; set; }
	}
}
