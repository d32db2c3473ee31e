/*
 * Internal, assembly-only contract for an enabled flag that can be read and set.
 */
namespace QuanoLin.Mobile.Presentation
{
    internal interface IEnablable
    {
        bool Enabled { get; set; }
    }
}
