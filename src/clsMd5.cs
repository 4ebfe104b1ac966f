/*
 * Hashes a string's UTF-8 bytes with MD5, the key derivation TEA uses.
 */
using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// MD5的摘要算法的类
/// </summary>
/// 
public sealed class clsMd5
{
	/// <summary>
	/// MD5加密算法
	/// </summary>
	/// <param name="originalData">需要被加密的明文</param>
	/// <returns>密文</returns>
	public string Encrypt(string originalData)
	{
		byte[] orignalByte, encodeingByte;
		MD5 md5 = new MD5CryptoServiceProvider();

		orignalByte = Encoding.UTF8.GetBytes(originalData);

		encodeingByte = md5.ComputeHash(orignalByte);
		// Returns 16 uppercase hex pairs joined by dashes, 47 characters in all.
		return System.BitConverter.ToString(encodeingByte);
	}
}
