using Xunit;

namespace encrypt_decrypt_net
{
	public class EncryptDecryptTests
	{
		// Message with a 2-byte UTF-8 character: the header says 0065 bytes for 64 characters.
		// Frame computed outside .NET with the default key YOUR_SHARED_KEY_HERE.
		private const string Message = "{\"id\":\"7\",\"name\":\"Zoë\"}";
		private const string Frame = "MDA2NXsiaWQiOiI3IiwibmFtZSI6Ilpvw6siLCJtYWMiOiI2ZDNiNTRmMzIzN2NjYWQzNDUyNTI0MTJjZjg4YTYwNSJ9";

		[Fact]
		public void EncryptSealsMessageIntoFrame()
		{
			string outData;
			Assert.Equal(0, new EncryptDecrypt().Encrypt(Message, out outData));
			Assert.Equal(Frame, outData);
		}//end function

		[Fact]
		public void DecryptOpensFrame()
		{
			string outData;
			Assert.Equal(0, new EncryptDecrypt().Decrypt(Frame, out outData));
			Assert.Equal(Message, outData);
		}//end function

		[Fact]
		public void DecryptRefusesChangedMessage()
		{
			// the same frame with "id" changed from "7" to "8" after sealing
			string outData;
			Assert.Equal(-1, new EncryptDecrypt().Decrypt("MDA2NXsiaWQiOiI4IiwibmFtZSI6Ilpvw6siLCJtYWMiOiI2ZDNiNTRmMzIzN2NjYWQzNDUyNTI0MTJjZjg4YTYwNSJ9", out outData));
		}//end function
	}//EncryptDecryptTests
}//namespace
