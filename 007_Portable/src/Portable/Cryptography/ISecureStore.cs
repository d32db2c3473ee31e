/*
 * Contract for reading the crypto password and device UUID, and for migration and cache control.
 */
namespace QuanoLin.Mobile.Entities.Cryptography
{
    public interface ISecureStore
    {
        string CryptoPassword();

        string DeviceUuid();

        void MigrateIfNeeded();

        void ResetMigrationFlag();

        void ClearCache();
    }
}
