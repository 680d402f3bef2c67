/*
 * Encrypts and decrypts byte arrays with AES in CBC mode and PKCS7 padding, using a 256-bit key
 * and a 128-bit IV. The string overloads turn key and IV text into fixed-length byte arrays
 * through GetByteToken and then call the byte overloads, so the same strings always give the same
 * key and IV.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace TelleLor
{
	public static class AesCryptography
	{
		const int BlockSize = 128;
		const int KeySize = 256;

		//文字列キーで暗号化
		public static byte[] Encrypt(byte[] src, string key, string IV)
		{
			var keyByte = GetByteToken (key, KeySize);
			var IVByte = GetByteToken (IV, BlockSize);

			return Encrypt (src, keyByte, IVByte);
		}

		//生のbyte[]キーで暗号化
		public static byte[] Encrypt(byte[] src, byte[] key, byte[] IV)
		{
			using (RijndaelManaged aes = new RijndaelManaged ())
			{
				aes.Mode = CipherMode.CBC;
				aes.BlockSize = BlockSize;
				aes.KeySize = KeySize;
				aes.Padding = PaddingMode.PKCS7;

				ICryptoTransform encryptor = aes.CreateEncryptor (key, IV);

				using (MemoryStream ms = new MemoryStream ())
				{
					using (CryptoStream cs = new CryptoStream (ms, encryptor, CryptoStreamMode.Write))
					{
						cs.Write(src, 0, src.Length);
					}
					// ms is read only after the CryptoStream has been disposed, which writes the
					// final padded block into it.
					return ms.ToArray ();
				}
			}
		}

		//文字列キーで復号化
		public static byte[] Decrypt(byte[] src, string key, string IV)
		{
			var keyByte = GetByteToken (key, KeySize);
			var IVByte = GetByteToken (IV, BlockSize);

			return Decrypt (src, keyByte, IVByte);
		}

		//生のbyte[]キーで復号化
		public static byte[] Decrypt(byte[] src, byte[] key, byte[] IV)
		{
			//Cryptographyの生成
			using (RijndaelManaged aes = new RijndaelManaged ())
			{
				aes.Mode = CipherMode.CBC;
				aes.BlockSize = BlockSize;
				aes.KeySize = KeySize;
				aes.Padding = PaddingMode.PKCS7;

				ICryptoTransform decryptor = aes.CreateDecryptor (key, IV);

				// The buffer takes the ciphertext length, which PKCS7 makes larger than the
				// plaintext, so its tail stays zero: 5 plaintext bytes give 16 ciphertext bytes
				// and a result of those 5 bytes plus 11 zeros.
				byte[] decrypted = new byte[src.Length];
				using (MemoryStream ms = new MemoryStream (src))
				{
					using (CryptoStream cs = new CryptoStream (ms, decryptor, CryptoStreamMode.Read))
					{
						int total = 0, read;
						// Read may return fewer bytes than asked, so reading repeats until the
						// buffer is full or the stream ends.
						while (total < decrypted.Length && (read = cs.Read(decrypted, total, decrypted.Length - total)) > 0)
							total += read;
					}
				}
				return decrypted;
			}
		}


		//文字列のトークンをbyteトークンに変換
		public static byte[] GetByteToken(string token, int bitSize)
		{
			// Lengths are counted in UTF-8 bytes: with bitSize 128 the target is 16, so a 20-byte
			// token keeps its first 16 bytes and a 5-byte token gets 11 zero bytes appended.
			int length = bitSize / 8;
			var rawTokenByte = System.Text.Encoding.UTF8.GetBytes(token);
			//切る場合
			if (rawTokenByte.Length > length)
			{
				var trimmedTokenByte = new byte[length];
				Array.Copy (rawTokenByte, trimmedTokenByte, length);
				return trimmedTokenByte;
			}
			//サイズ足りない場合
			else if(rawTokenByte.Length < length)
			{
				var restSizedToken = new byte[length];
				for (int i = 0; i < length; i++)
				{
					if (i < rawTokenByte.Length)
						restSizedToken [i] = rawTokenByte [i];
					else 
						restSizedToken [i] = 0;
				}
				return restSizedToken;
			}
			//ピッタリの場合
			else
			{
				return rawTokenByte;
			}
		}
	}
}
