// Stand-in for Android.Util (Android platform): display metrics of the phone (1080 x 1920, 420 dpi), units, typed
// values, and the attribute set a view built from a layout file gets.
using System.Xml.Linq;
using QuanoLin.AndroidStandIn;

namespace Android.Util
{
    public enum ComplexUnitType
    {
        Px = 0,
        Dip = 1,
        Sp = 2,
    }

    public class DisplayMetrics : Java.Lang.Object
    {
        public float Density { get; set; }
        public int DensityDpi { get; set; }
        public float ScaledDensity { get; set; }
        public int WidthPixels { get; set; }
        public int HeightPixels { get; set; }
        public float Xdpi { get; set; }
        public float Ydpi { get; set; }

        public void SetToDefaults()
        {
            Density = 2.625f;
            DensityDpi = 420;
            ScaledDensity = 2.625f;
            WidthPixels = 1080;
            HeightPixels = 1920;
            Xdpi = 420f;
            Ydpi = 420f;
        }
    }

    public class TypedValue : Java.Lang.Object
    {
        public int ResourceId { get; set; }
    }

    public interface IAttributeSet
    {
        string GetAttributeValue(string namespaceUri, string name);
        int GetAttributeResourceValue(string namespaceUri, string attribute, int defaultValue);
    }

    /// <summary>The attributes of a layout file's element.</summary>
    internal sealed class XmlAttributeSet : Java.Lang.Object, IAttributeSet
    {
        private readonly XElement m_element;

        public XmlAttributeSet(XElement element)
        {
            m_element = element;
        }

        public string GetAttributeValue(string namespaceUri, string name)
        {
            var attribute = m_element.Attribute(XName.Get(name, namespaceUri ?? ""));
            return attribute == null ? null : attribute.Value;
        }

        /// <summary>The id of a "@kind/name" value (e.g. android:id="@+id/pager"), or the default.</summary>
        public int GetAttributeResourceValue(string namespaceUri, string attribute, int defaultValue)
        {
            var value = GetAttributeValue(namespaceUri, attribute);
            var id = value == null ? null : LayoutLoader.ResolveReference(value);
            return id ?? defaultValue;
        }
    }
}
