/*
 * Preference repository that can also return a default preference.
 */
namespace QuanoLin.Mobile.Entities.Repos
{
    public interface IPreferenceRepository : IRepository<Preference>
    {        
        Preference GetDefault();
    }
}
