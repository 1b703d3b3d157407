using UnityEngine;

namespace TMPro
{
    public enum TagUnits { Pixels, FontUnits, Percentage }

    public enum TagType { None, NumericalValue, StringValue, ColorValue = 4 }


    /// <summary>
    /// Structure which contains Tag Attributes allow us to track the position and length of XML tags within the text.
    /// </summary>
    public struct TagAttribute
    {
        public int startIndex;
        public int length;
        public int hashCode;
    }
}
