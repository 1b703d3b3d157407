using UnityEngine;


namespace TMPro
{
    /// <summary>
    /// Structure for XML Tag attributes which I may independently check if they have been defined or changed (levels, color, etc)
    /// </summary>
    public struct XML_TagAttribute
    {
        public int nameHashCode;
        public TagType valueType;
        public int valueStartIndex;
        public int valueDecimalIndex;
        public int valueLength;
        public int valueHashCode;
    }
}
