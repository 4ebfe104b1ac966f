/// <summary>
/// Text cipher: Encrypt gives hex text that Decrypt with the same key turns back.
/// </summary>
public interface iTEA
{
	string Encrypt(string Data, string Key);
	string Decrypt(string Data, string Key);
}
