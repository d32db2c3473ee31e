/*
 * Encrypts and decrypts byte arrays with Rijndael. Both the key and the IV are derived from a
 * password held in the injected secure store and a fixed salt. Each call rebuilds the algorithm
 * with _GetAlgorithm and then streams the data through an encryptor or a decryptor in
 * _InMemoryCrypt. The same password always yields the same key and IV, so equal input gives equal
 * output.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;
using QuanoLin.Mobile.Entities.Cryptography;
using UtilsLite.Diagnostics;
using UtilsLite.Patterns;

namespace QuanoLin.Mobile.Bridge.Cryptography
{
	public class AesCryptoProvider : ICryptoProvider
	{
		#region Fields

		public readonly Injectable<ISecureStore> m_secureStore = new Injectable<ISecureStore>();

		private static readonly byte[] ms_salt = Encoding.ASCII.GetBytes("00000000-0000-0000-0000-000000000000");

		#endregion

		#region Implementation of ICryptoProvider

		public byte[] Encrypt(byte[] bytesToEncrypt)
		{
			// The password is fetched and the key derived before the null check, so the store is
			// read even when the input is null.
			var algorithm = _GetAlgorithm(m_secureStore._.CryptoPassword());

			if (bytesToEncrypt == null)
			{
				return null;
			}

			byte[] result;
			using (var cryptoTransform = algorithm.CreateEncryptor(algorithm.Key, algorithm.IV))
			{
				result = _InMemoryCrypt(bytesToEncrypt, cryptoTransform);
			}

			return result;
		}

		public byte[] Decrypt(byte[] encryptedBytes)
		{
			var algorithm = _GetAlgorithm(m_secureStore._.CryptoPassword());

			if (encryptedBytes == null)
			{
				return null;
			}

			byte[] returnBytes;
			using (var cryptoTransform = algorithm.CreateDecryptor(algorithm.Key, algorithm.IV))
			{
				returnBytes = _InMemoryCrypt(encryptedBytes, cryptoTransform);
			}

			return returnBytes;
		}

		#endregion

		private byte[] _InMemoryCrypt(byte[] data, ICryptoTransform transform)
		{
			var memory = new MemoryStream();
			// Disposing the CryptoStream writes the final padded block, so reading memory before
			// this block ends would miss it.
			using (Stream cryptoStream = new CryptoStream(memory, transform, CryptoStreamMode.Write))
			{
				cryptoStream.Write(data, 0, data.Length);
			}

			return memory.ToArray();
		}

		private static RijndaelManaged _GetAlgorithm(string encryptionPassword)
		{
			var key = new Rfc2898DeriveBytes(encryptionPassword, ms_salt);
			var algorithm = new RijndaelManaged();

			// With the RijndaelManaged defaults of a 256-bit key and a 128-bit block, this takes
			// 32 key bytes and then the next 16 bytes of the same derivation stream as the IV.
			var bytesForKey = algorithm.KeySize / 8;
			var bytesForIv = algorithm.BlockSize / 8;
			algorithm.Key = key.GetBytes(bytesForKey);
			algorithm.IV = key.GetBytes(bytesForIv);

			return algorithm;
		}
	}
}
