/*
 * Wraps a JSON object string with a MAC and a length header, then Base64-encodes it, and Decrypt
 * reverses this and checks the MAC. GetMac and Decrypt build the same text (the JSON without its
 * closing brace, plus a "key" field holding the shared key), hash it with MD5 and render it as
 * lowercase hex through BytesToHex. Input must end with a closing brace, since its last character
 * is dropped before a field is appended.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace encrypt_decrypt_net
{
	public class EncryptDecrypt
	{
		// Type your key here!!
		private string key = "YOUR_SHARED_KEY_HERE";

		public int Encrypt(string inData,out string outData)
		{
			// The last character, expected to be the closing brace, is replaced by a "mac" field
			// and a new brace.
			string inputStrWithMac = inData.Substring(0,inData.Length-1) + ",\"mac\":\"" + GetMac(inData) + "\"}";
			string dataLengthStr = Encoding.UTF8.GetBytes(inputStrWithMac).Length.ToString();
			// Left-pads the UTF-8 byte count to four digits, so 57 becomes "0057"; a count above
			// 9999 makes Substring throw.
			inputStrWithMac = "0000".Substring(0,4-dataLengthStr.Length) + dataLengthStr + inputStrWithMac;

			outData = Convert.ToBase64String(Encoding.UTF8.GetBytes(inputStrWithMac));

			return 0;
		}//end function

		public int Decrypt(string inData,out string outData)
		{
			string base64Dec = Encoding.UTF8.GetString(Convert.FromBase64String(inData));

			//删除数据头4个字节
			base64Dec = base64Dec.Substring(4);

			//获取mac
			int intMacIndex = base64Dec.IndexOf("\"mac\"");
			if (intMacIndex < 0)
			{
				outData = base64Dec;
				return -1;
			}//end if
			// Takes the text between the first two quotes after the colon that follows "mac".
			int intMacStartIndex = base64Dec.IndexOf(":",intMacIndex)+1;
			intMacStartIndex = base64Dec.IndexOf("\"",intMacStartIndex)+1;
			int intMacEndIndex = base64Dec.IndexOf("\"",intMacStartIndex);
			string receivedMac = base64Dec.Substring(intMacStartIndex, intMacEndIndex - intMacStartIndex);

			string key_string = ",\"key\":\"" + key + "\"}";

			// Subtracting one drops the comma before "mac", so basestr matches the text GetMac
			// hashed before its key field was added.
			String basestr = base64Dec.Substring(0, intMacIndex-1);
			String tostr = basestr + key_string;

			MD5 MD5_Enc = new MD5CryptoServiceProvider();
			byte[] macHash = MD5_Enc.ComputeHash(Encoding.UTF8.GetBytes(tostr));
			String HexMd5 = BytesToHex(macHash);

			outData = basestr + "}";

			// outData is already set, so the stripped JSON is returned even when the MAC does not
			// match.
			if (!HexMd5.Equals(receivedMac, StringComparison.OrdinalIgnoreCase))
			{
				return -1;
			}//end if
			return 0;
		}//end function

		private string GetMac(string inData)
		{
			//根据原始数据生成mac数据
			string mactobase = inData.Substring(0,inData.Length-1) + ",\"key\":\"" + key + "\"}";

			byte[] mactobaseBytes=Encoding.UTF8.GetBytes(mactobase);

			MD5 MD5_Enc = new MD5CryptoServiceProvider();
			byte[] macHash = MD5_Enc.ComputeHash(mactobaseBytes);

			return BytesToHex(macHash);
		}

		private string BytesToHex( byte[] data )
		{
			char[] HexTable = new char[] {'0', '1', '2', '3', '4','5', '6', '7', '8', '9', 'a', 'b', 'c', 'd', 'e', 'f'};

			string result = "";

			for ( int i = 0; i < data.Length; ++i )
			{
				// High nibble first, so byte 0x3c gives "3c".
				int num = data[ i ] >> 4;
				result += HexTable[ num ];
				num = data[ i ] & 0x0f;
				result += HexTable[ num ];
			}
			return result;
		}

		private string MacReplaceKey(string inData,string mac)
		{
			string replaceStr = inData.Substring(0,inData.IndexOf("\"key\""));
			replaceStr = replaceStr + ",\"mac\":\"" + mac + "\"}";
			return replaceStr;
		}
 }//EncryptDecrypt
}//namespace
