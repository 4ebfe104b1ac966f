using System;

public static class HexEncoding
{
	/// <summary>
	/// The bytes of a hex string, two digits a byte. Characters that are not hex digits are
	/// skipped and counted in discarded; an odd last digit is dropped.
	/// </summary>
	public static byte[] GetBytes(string hexString, out int discarded)
	{
		discarded = 0;
		string digits = string.Empty;
		foreach (char c in hexString)
		{
			if (Uri.IsHexDigit(c))
				digits += c;
			else
				discarded++;
		}
		byte[] bytes = new byte[digits.Length / 2];
		for (int i = 0; i < bytes.Length; i++)
		{
			bytes[i] = Convert.ToByte(digits.Substring(i * 2, 2), 16);
		}
		return bytes;
	}
}
