using System;

namespace MelteVan
{
	/// <summary>
	/// Thrown when a native call of the printer's library fails.
	/// </summary>
	public class PrinterException : Exception
	{
		/// <summary>
		/// Initializes a new instance of the PrinterException Class.
		/// </summary>
		/// <param name="message">The message naming the failure</param>
		public PrinterException(string message)
			: base(message)
		{
		}
	}
}
