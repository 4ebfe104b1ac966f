public static class ArrayHelper
{
	/// <summary>
	/// A copy of the array at the new length; bytes past the old length are 0.
	/// </summary>
	public static byte[] ReDimPreserve(byte[] array, int newLength)
	{
		byte[] result = new byte[newLength];
		System.Array.Copy(array, result, System.Math.Min(array.Length, newLength));
		return result;
	}
}
