using UnityEngine;


namespace TMPro
{
    /// <summary>
    /// Structure to track pages and the first and last character of each pages.
    /// </summary>
    public struct TMP_PageInfo
    {
        public int firstCharacterIndex;
        public int lastCharacterIndex;
        public float ascender;
        public float baseLine;
        public float descender;
    }
}
