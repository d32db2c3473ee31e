namespace QuanoLin.Mobile.Infrastructure
{
    /// <summary>
    /// Android provider of the text encodings (registered by MyApplication; no member is called yet)
    /// </summary>
    public class TextEncodingProvider : ITextEncodingProvider
    {
    }
}
