/*
 * Scrambles text for files whose FileType is Encrypted. Each character is changed on its own
 * (XOR with a fixed key), so Decrypt(Crypt(a) + Crypt(b)) == a + b and appended chunks load back.
 * The key stays below 0x400, so valid UTF-16 text stays valid.
 */
public static class SimpleCrypto
{
	private const char KEY = (char)0x15;

	public static string Crypt(string s)
	{
		char[] chars = s.ToCharArray();
		for (int i = 0; i < chars.Length; i++)
		{
			chars[i] = (char)(chars[i] ^ KEY);
		}
		return new string(chars);
	}

	public static string Decrypt(string s)
	{
		return Crypt(s);
	}
}
