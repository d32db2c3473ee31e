/*
 * Two plant modes stored as text: Program is 1 and Manual is 2.
 */
using SQLite;

namespace QuanoLin.Mobile.Entities
{
    [StoreAsText]
    public enum eSlpPlantMode
    {
        Program = 1,
        Manual
    }
}
