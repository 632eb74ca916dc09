// Stand-in for Unity's SystemInfo (UnityEngine).
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier
		{
			get
			{
				// In this stub, machines with the same name share this value, whereas Unity's
				// identifier is meant to differ per device.
				byte[] lHash = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName));
				return Convert.ToHexString(lHash).ToLowerInvariant();
			}
		}
	}
}
