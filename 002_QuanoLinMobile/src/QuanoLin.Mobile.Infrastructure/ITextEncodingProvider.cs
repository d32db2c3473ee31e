namespace QuanoLin.Mobile.Infrastructure
{
    /// <summary>
    /// Provider of the text encodings of the platform (registered by MyApplication; no member is called yet)
    /// </summary>
    public interface ITextEncodingProvider
    {
    }
}
