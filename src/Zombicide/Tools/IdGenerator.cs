/*
 * Returns a new random GUID as 32 hex digits without hyphens.
 */
using System;

namespace Selrolor.Zombicide.Tools
{
	public static class IdGenerator
	{
		public static string GenerateId()
		{
			return Guid.NewGuid().ToString("N");
		}
	}
}
