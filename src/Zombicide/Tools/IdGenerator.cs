using System;

namespace Selrolor.Zombicide.Tools
{
	/// <summary>
	/// Makes identifiers unique across sessions and devices
	/// </summary>
	public static class IdGenerator
	{
		/// <summary>
		/// A new unique identifier (32 hexadecimal digits)
		/// </summary>
		public static string GenerateId()
		{
			return Guid.NewGuid().ToString("N");
		}
	}
}
