/*
 * Wraps another ICryptoProvider and remembers its results, keyed by the Base64 form of the input,
 * with separate maps for encryption and decryption. Repeated input is answered from the map
 * without calling the wrapped provider, and entries are never removed.
 */
using System;
using System.Collections.Concurrent;
using QuanoLin.Mobile.Entities.Cryptography;

namespace QuanoLin.Mobile.Bridge.Cryptography
{
	public class AesCryptoProviderCache : ICryptoProvider
	{
		#region Fields

		private readonly ConcurrentDictionary<string, byte[]> m_encryptMap = new ConcurrentDictionary<string, byte[]>();
		private readonly ConcurrentDictionary<string, byte[]> m_decryptMap = new ConcurrentDictionary<string, byte[]>();
		private readonly ICryptoProvider                      m_decoratedObj;

		#endregion

		public AesCryptoProviderCache(ICryptoProvider decoratedObj)
		{
			m_decoratedObj = decoratedObj;
		}

		#region Implementation of ICryptoProvider

		public byte[] Encrypt(byte[] bytesToEncrypt)
		{
			// Base64 turns the array into a string key that compares by content. A null array
			// throws here and never reaches the wrapped provider.
			var key = Convert.ToBase64String(bytesToEncrypt);
			byte[] encryptedBytes;
			if (m_encryptMap.TryGetValue(key, out encryptedBytes))
			{
				return encryptedBytes;
			}

			// If two threads miss at the same time, both call the wrapped provider, and the later
			// indexer write replaces the earlier one.
			encryptedBytes = m_decoratedObj.Encrypt(bytesToEncrypt);
			m_encryptMap[key] = encryptedBytes;

			return encryptedBytes;
		}

		public byte[] Decrypt(byte[] encryptedBytes)
		{
			var key = Convert.ToBase64String(encryptedBytes);
			byte[] decryptedBytes;
			if (m_decryptMap.TryGetValue(key, out decryptedBytes))
			{
				return decryptedBytes;
			}

			decryptedBytes = m_decoratedObj.Decrypt(encryptedBytes);
			m_decryptMap[key] = decryptedBytes;

			return decryptedBytes;
		}

		#endregion
	}
}
