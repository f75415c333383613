using System;

namespace encrypt_decrypt_net
{
	// dotnet run --project example -- '<json>'   seals a message (Encrypt)
	// dotnet run --project example -- -d <base64> opens and checks a frame (Decrypt)
	public class Program
	{
		public static void Main(string[] args)
		{
			EncryptDecrypt encryptDecrypt = new EncryptDecrypt();
			string outData;
			int result = args[0] == "-d" ? encryptDecrypt.Decrypt(args[1], out outData) : encryptDecrypt.Encrypt(args[0], out outData);
			Console.WriteLine(result + " " + outData);
		}//end function
	}//Program
}//namespace
