/*
 * Encrypts ASCII text into a lowercase hex string and reverses it with a TEA-style cipher on
 * 8-byte blocks, keyed from the MD5 digest of a passphrase. Both directions turn the passphrase
 * into four 32-bit key words through clsMd5 and FormatKey. They read each block as two
 * little-endian uints and run code or decode on it. Encrypt writes two hex characters per byte;
 * Decrypt parses the hex with HexEncoding and maps each byte back to a character. Any exception is
 * logged and becomes an empty string.
 */
using System;
using System.Text;
using UnityEngine;

/// <summary>
/// TEA算法C#版.
/// </summary>
/// 对字符串的编码和解密
public sealed class TEA : iTEA
{
	public TEA()
	{
	}
	public string Encrypt(string Data, string Key)
	{
		try
		{
			clsMd5 MD5 = new clsMd5();
			uint[] SubKey = this.FormatKey(MD5.Encrypt(Key));

			// Encoding.ASCII turns any non-ASCII character into '?', so such text does not survive
			// a round trip.
			byte[] DataByte = Encoding.ASCII.GetBytes(Data);
			#region 按8对其
			// Extends the bytes to the next multiple of 8, so 13 bytes become 16; empty data skips
			// the loop and yields an empty string.
			if (DataByte.Length%8 != 0)
			{
				int totalLength = DataByte.Length;
				while (totalLength%8!=0)
				{
					totalLength++;
				}
				DataByte = ArrayHelper.ReDimPreserve(DataByte, totalLength);
			}
			#endregion

			string encryptStr = string.Empty;
			uint[] ecode = new uint[2];
			for (int i = 0; i < DataByte.Length; i += 8)
			{
				//字符串编码对应
				ecode[0] = this.ConvertBytesToUInt(DataByte[i], DataByte[i + 1], DataByte[i + 2], DataByte[i + 3]);
				ecode[1] = this.ConvertBytesToUInt(DataByte[i + 4], DataByte[i + 5], DataByte[i + 6], DataByte[i + 7]);
				this.code(ecode, SubKey);
				encryptStr += this.ConvertUIntToHexString(ecode[0]) + this.ConvertUIntToHexString(ecode[1]);
			}
			return encryptStr;
		}
		catch (Exception ex)
		{
			Debug.LogError(ex.Message);
			return string.Empty;
		}
	}
	/// 对字符串进行解码
	public string Decrypt(string Data, string Key)
	{
		try
		{
			clsMd5 md5 = new clsMd5();
			uint[] SubKey = this.FormatKey(md5.Encrypt(Key));

			int nLen = 0;
			byte[] DataByte = HexEncoding.GetBytes(Data, out nLen);
			#region 按8字节对齐
			if (DataByte.Length % 8 != 0)
			{
				int totalLength = DataByte.Length;
				while (totalLength % 8 != 0)
				{
					totalLength++;
				}
				DataByte = ArrayHelper.ReDimPreserve(DataByte, totalLength);
			}
			#endregion
			string decryptStr = string.Empty;
			uint[] dcode = new uint[2];
			for (int i = 0; i < DataByte.Length; i += 8)
			{
				//字符串解码
				dcode[0] = this.ConvertBytesToUInt(DataByte[i], DataByte[i + 1], DataByte[i + 2], DataByte[i + 3]);
				dcode[1] = this.ConvertBytesToUInt(DataByte[i + 4], DataByte[i + 5], DataByte[i + 6], DataByte[i + 7]);
				this.decode(dcode, SubKey);
				decryptStr += this.ConvertUIntToString(dcode[0]) + this.ConvertUIntToString(dcode[1]);
			}
			// Every NUL is removed, including any in the original text, not only trailing ones.
			return decryptStr.Replace("\0", string.Empty);
		}
		catch (Exception ex)
		{
			Debug.LogError(ex.Message);
			return string.Empty;
		}
	}

	#region 编码解码相关内部方法
	private void code(uint[] v, uint[] k)
	{
		// Runs 8 cycles: sum gains delta once per cycle, wrapping in uint arithmetic, until it
		// reaches delta * 8; decode starts from that same sum, and its hex delta equals this
		// decimal one.
		uint y = v[0], z = v[1], sum = 0, delta = 2654435769, n = 8;
		//2654435769为(美蛇对的原码)转为10进制
		//  传统的TEA数据块加密的代码 
		while (sum != delta * n)
		{
			// By C# precedence this is y += ((z << 4 ^ z >> 5) + z) ^ (sum + k[sum & 3]); the
			// second half picks its key word from bits 11 and 12 of sum.
			y += (z << 4 ^ z >> 5) + z ^ sum + k[sum & 3];
			sum += delta;
			z += (y << 4 ^ y >> 5) + y ^ sum + k[sum >> 11 & 3];
		}

		v[0] = y;
		v[1] = z;
	}
	private void decode(uint[] v, uint[] k)
	{
		uint y = v[0], z = v[1], sum, delta = 0x9e3779b9, n = 8;

		// 传统的对加密的数据块解密的代码 

		sum = delta * n;
		// sum never reaches zero before the eighth subtraction, so this undoes exactly the 8
		// cycles of code in reverse order.
		while (sum > 0)
		{
			z -= (y << 4 ^ y >> 5) + y ^ sum + k[sum >> 11 & 3];
			sum -= delta;
			y -= (z << 4 ^ z >> 5) + z ^ sum + k[sum & 3];
		}

		v[0] = y;
		v[1] = z;

	}
	/// 将uint转换成字符串类型
	private string ConvertUIntToString(uint Input)
	{
		StringBuilder sb = new StringBuilder();
		// Each byte becomes the char with that code, 0 to 255, lowest byte first, mirroring
		// ConvertBytesToUInt.
		sb.Append((char)(Input & 0xFF));
		sb.Append((char)((Input >> 8) & 0xFF));
		sb.Append((char)((Input >> 16) & 0xFF));
		sb.Append((char)((Input >> 24) & 0xFF));
		return sb.ToString();
	}
	/// 将uint转换成16进制字符串
	private string ConvertUIntToHexString(uint Input)
	{
		StringBuilder sb = new StringBuilder();
		sb.Append(this.ConvertByteToHex((byte)(Input & 0xFF)));
		sb.Append(this.ConvertByteToHex((byte)((Input >> 8) & 0xFF)));
		sb.Append(this.ConvertByteToHex((byte)((Input >> 16) & 0xFF)));
		sb.Append(this.ConvertByteToHex((byte)((Input >> 24) & 0xFF)));
		return sb.ToString();
	}
	/// 将Byte类型对象转换成16进制值
	private string ConvertByteToHex(byte bByte)
	{
		return string.Format("{0:x2}", bByte);
	}
	// 对字符串类型转换成uint类型，仅仅用于解密！
	private uint ConvertStringToUInt_OLD(string Input)
	{
		uint uRet = Input[0];
		uRet += ((uint)Input[1]) << 8;
		uRet += ((uint)Input[2]) << 16;
		uRet += ((uint)Input[3]) << 24;
		return uRet;
	}
	// 将16进制的字符串转换成uint类型
	private uint ConvertHexStringToUInt(string Input)
	{
		int nLen = 0;
		byte[] dataBytes = HexEncoding.GetBytes(Input, out nLen);
		uint uRet = dataBytes[0];
		uRet += ((uint)dataBytes[1]) << 8;
		uRet += ((uint)dataBytes[2]) << 16;
		uRet += ((uint)dataBytes[3]) << 24;
		return uRet;
	}
	// 将byte[]转换成uint类型
	private uint ConvertBytesToUInt(byte a, byte b, byte c, byte d)
	{
		uint retUInt = a;

		retUInt += ((uint)b) << 8;
		retUInt += ((uint)c) << 16;
		retUInt += ((uint)d) << 24;
		return retUInt;
	}
	/// 格式化Key
	private uint[] FormatKey(string Key)
	{
		if (Key.Length == 0)
		{
			throw new ArgumentException("Key must be between 1 and 16 characters in length");
		}
		// MD5 text arrives as 47 characters; removing the dashes leaves 32 hex digits, which are
		// cut into four 8-digit key words.
		Key = Key.Replace("-", string.Empty);
		Key = Key.PadRight(32, ' ').Substring(0, 32);

		uint[] retArr = new uint[4];

		int index = 0;
		for (int i = 0; i < Key.Length; i += 8)
		{
			retArr[index++] = this.ConvertHexStringToUInt(Key.Substring(i, 8));
		}

		return retArr;
	}
	#endregion
}
