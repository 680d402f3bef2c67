/*
 * Stores values in Unity PlayerPrefs as Base64 text of AES ciphertext, and the PlayerPrefs key
 * itself is encrypted and Base64-encoded the same way. Each setter turns its value into bytes,
 * encrypts them with CryptKey and CryptIV through AesCryptography and saves the text; each getter
 * reverses those steps. CBC with a fixed key and IV is deterministic, so the same plain key always
 * maps to the same stored key, which lets a getter find what a setter wrote. Bools and bool arrays
 * are kept through the int forms as 1 and 0.
 */
using UnityEngine;
using System;

namespace TelleLor
{
	public static class CryptPlayerPrefs
	{
		const string CryptKey = "YOUR_CRYPT_KEY";
		const string CryptIV = "YOUR_CRYPT_IV";

		public static void SetString(string key, string value)
		{
			var src = System.Text.Encoding.UTF8.GetBytes (value);
			var encrypted = AesCryptography.Encrypt (src, CryptKey, CryptIV);
			var encoded = System.Convert.ToBase64String (encrypted);

			PlayerPrefs.SetString(GetEncryptBase64Key(key), encoded);
		}

		public static string GetString(string key, string defaultValue = "")
		{
			var encoded = PlayerPrefs.GetString(GetEncryptBase64Key(key), defaultValue);
			// A missing entry comes back as defaultValue itself, which is returned without
			// decrypting.
			if(encoded == defaultValue) return defaultValue;
			var encrypted = System.Convert.FromBase64String (encoded);
			var src = AesCryptography.Decrypt (encrypted, CryptKey, CryptIV);
			// The decrypted buffer has the ciphertext length with zero bytes after the text, so
			// TrimEnd removes them: "abc" comes back as 3 bytes plus 13 zeros; a string that
			// really ends in NUL characters loses them too.
			return System.Text.Encoding.UTF8.GetString (src).TrimEnd('\0');
		}


		public static void SetInt(string key, int value)
		{
			// BitConverter gives 4 bytes in the machine's byte order, which GetInt reads back the
			// same way; the stored ciphertext is 16 bytes.
			var bytes = BitConverter.GetBytes (value);
			var encrypted = AesCryptography.Encrypt (bytes, CryptKey, CryptIV);
			var encoded = System.Convert.ToBase64String (encrypted);

			PlayerPrefs.SetString(GetEncryptBase64Key(key), encoded);
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			var encoded = PlayerPrefs.GetString(GetEncryptBase64Key(key));
			if (encoded == string.Empty)
				return defaultValue;
			var encrypted = System.Convert.FromBase64String (encoded);
			var src = AesCryptography.Decrypt (encrypted, CryptKey, CryptIV);
			// Only the first 4 bytes are read, so the zero tail from decryption is ignored.
			return BitConverter.ToInt32 (src, 0);
		}


		public static void SetFloat(string key, float value)
		{
			var bytes = BitConverter.GetBytes (value);
			var encrypted = AesCryptography.Encrypt (bytes, CryptKey, CryptIV);
			var encoded = System.Convert.ToBase64String (encrypted);

			PlayerPrefs.SetString(GetEncryptBase64Key(key), encoded);
		}

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			var encoded = PlayerPrefs.GetString(GetEncryptBase64Key(key));
			if (encoded == string.Empty)
				return defaultValue;
			var encrypted = System.Convert.FromBase64String (encoded);
			var src = AesCryptography.Decrypt (encrypted, CryptKey, CryptIV);
			return BitConverter.ToSingle (src, 0);
		}


		public static void SetBool(string key, bool value)
		{
			SetInt (key, value ? 1 : 0);
		}

		public static bool GetBool(string key, bool defaultValue = false)
		{
			// Only a stored 1 reads as true; any other stored int gives false.
			var intDefaultValue = defaultValue ? 1 : 0;
			var intValue = GetInt (key, intDefaultValue);
			return intValue == 1;
		}


		public static void SetIntArray(string key, int[] value)
		{
			//indexの0番目に配列のSizeを送るよ
			int[] tw = new int[value.Length + 1];
			// Layout is a count followed by the elements: {7, 9} becomes {2, 7, 9}, then 12 bytes,
			// then 16 bytes of ciphertext.
			System.Array.Copy (value, 0, tw, 1, value.Length);
			tw [0] = value.Length;

			byte[] resultByte = new byte[tw.Length * sizeof(int)];
			Buffer.BlockCopy (tw, 0, resultByte, 0, resultByte.Length);

			var encrypted = AesCryptography.Encrypt (resultByte, CryptKey, CryptIV);
			var encoded = System.Convert.ToBase64String (encrypted);

			PlayerPrefs.SetString(GetEncryptBase64Key(key), encoded);
		}

		public static int[] GetIntArray(string key, int defaultSize = 0, int defaultValue = 0)
		{
			var encoded = PlayerPrefs.GetString(GetEncryptBase64Key(key));
			if (encoded == string.Empty)
			{
				int[] defaultArray = new int[defaultSize];
				for (int i = 0; i < defaultArray.Length; i++)
				{
					defaultArray [i] = defaultValue;
				}
				return defaultArray;
			}
			var encrypted = System.Convert.FromBase64String (encoded);
			var src = AesCryptography.Decrypt (encrypted, CryptKey, CryptIV);

			// src is padded with zeros to the ciphertext length, so bff can hold extra entries:
			// {7, 9} decrypts to 16 bytes, bff becomes {2, 7, 9, 0}, and the count in bff[0] keeps
			// ret at {7, 9}.
			int[] bff = new int[src.Length / 4];
			int bstart = 0;
			for (int i = 0; i < bff.Length; i++)
			{
				byte[] bi = new byte[4];
				for (int j = 0; j < 4; j++) bi [j] = src [bstart + j];
				bstart += 4;
				bff [i] = BitConverter.ToInt32 (bi, 0);
			}
			int sz = bff [0];
			int[] ret = new int[sz];
			System.Array.Copy (bff, 1, ret, 0, ret.Length);
			return ret;
		}


		public static void SetFloatArray(string key, float[] value)
		{
			//indexの0番目に配列のSizeを送るよ
			float[] tw = new float[value.Length + 1];
			System.Array.Copy (value, 0, tw, 1, value.Length);
			// The count is stored as a float and cast back to int in GetFloatArray, which is exact
			// for lengths up to 16,777,216.
			tw[0] = value.Length;

			byte[] resultByte = new byte[tw.Length * sizeof(float)];
			Buffer.BlockCopy(tw, 0, resultByte, 0, resultByte.Length);

			var encrypted = AesCryptography.Encrypt (resultByte, CryptKey, CryptIV);
			var encoded = System.Convert.ToBase64String (encrypted);

			PlayerPrefs.SetString(GetEncryptBase64Key(key), encoded);
		}

		public static float[] GetFloatArray(string key, int defaultSize = 0, float defaultValue = 0f)
		{
			var encoded = PlayerPrefs.GetString(GetEncryptBase64Key(key));
			if (encoded == string.Empty)
			{
				float[] defaultArray = new float[defaultSize];
				for (int i = 0; i < defaultArray.Length; i++)
				{
					defaultArray [i] = defaultValue;
				}
				return defaultArray;
			}
			var encrypted = System.Convert.FromBase64String (encoded);
			var src = AesCryptography.Decrypt (encrypted, CryptKey, CryptIV);

			float[] bff = new float[src.Length / 4];
			int bstart = 0;
			for (int i = 0; i < bff.Length; i++)
			{
				byte[] bi = new byte[4];
				for (int j = 0; j < 4; j++) bi [j] = src [bstart + j];
				bstart += 4;
				bff [i] = BitConverter.ToSingle (bi, 0);
			}

			int sz = (int)bff [0];
			float[] ret = new float[sz];
			System.Array.Copy (bff, 1, ret, 0, ret.Length);
			return ret;
		}


		public static void SetBoolArray(string key, bool[] value)
		{
			int[] intArray = new int[value.Length];
			for (int i = 0; i < intArray.Length; i++)
			{
				intArray [i] = value [i] ? 1 : 0;
			}
			SetIntArray (key, intArray);
		}

		public static bool[] GetBoolArray(string key, int defaultSize = 0, bool defaultValue = false)
		{
			// The bool default is passed as 1 or 0, and only elements equal to 1 become true.
			int[] intArray = GetIntArray (key, defaultSize, defaultValue ? 1 : 0);

			bool[] boolArray = new bool[intArray.Length];
			for (int i = 0; i < intArray.Length; i++)
			{
				boolArray [i] = (intArray [i] == 1);
			}
			return boolArray;
		}

		/// <summary>
		/// Encrypting with the fixed key and IV makes the result the same for the same key text, so
		/// every setter and getter computes the same PlayerPrefs key.
		/// </summary>
		private static string GetEncryptBase64Key(string key)
		{
			var src_key = System.Text.Encoding.UTF8.GetBytes (key);
			var encrypted_key = AesCryptography.Encrypt (src_key, CryptKey, CryptIV);
			return System.Convert.ToBase64String (encrypted_key);
		}
	}
}
