/*
 * Byte-array encryption contract; EncryptText builds string encryption on top of Encrypt.
 */
namespace QuanoLin.Mobile.Entities.Cryptography
{
    public interface ICryptoProvider
    {
        byte[] Encrypt(byte[] bytesToEncrypt);

        byte[] Decrypt(byte[] encryptedBytes);
    }
}
