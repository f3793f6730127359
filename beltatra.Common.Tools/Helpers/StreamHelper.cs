using System;
using System.IO;

namespace beltatra.Common.Tools.Helpers
{
	public static class StreamHelper
	{
		/// <summary>
		/// The rest of the stream from its current position, as base64.
		/// </summary>
		public static string ToBase64String(Stream stream)
		{
			using (var memoryStream = new MemoryStream())
			{
				stream.CopyTo(memoryStream);
				return Convert.ToBase64String(memoryStream.ToArray());
			}
		}
	}
}
