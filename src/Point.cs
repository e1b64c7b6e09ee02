namespace MelteVan
{
	/// <summary>
	/// A position in pixels.
	/// </summary>
	public struct Point
	{
		/// <summary>
		/// Initializes a new Point.
		/// </summary>
		/// <param name="x">The x (horizontal) position</param>
		/// <param name="y">The y (vertical) position</param>
		public Point(int x, int y)
		{
			this.X = x;
			this.Y = y;
		}

		/// <summary>
		/// The x (horizontal) position.
		/// </summary>
		public int X { get; set; }

		/// <summary>
		/// The y (vertical) position.
		/// </summary>
		public int Y { get; set; }
	}
}
