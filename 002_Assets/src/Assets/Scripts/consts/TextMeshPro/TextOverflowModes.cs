using System;

namespace TMPro
{
    /// <summary>
    /// Type of masking
    /// </summary>
    [Serializable]
    public enum MaskingTypes
    {
        MaskOff,
        MaskHard,
        MaskSoft,
    }


    /// <summary>
    /// Options used to determine how to fit text to a given area.
    /// </summary>
    public enum TextOverflowModes { Overflow, Ellipsis, Masking, Truncate, ScrollRect , Page}



    /// <summary>
    /// Values of the the various render states
    /// </summary>
    public enum TextRenderFlags { DontRender = 0x0, Render = 0xFF }


    public enum TMP_TextElementType { Character, Sprite }


    /// <summary>
    /// Special enum to track modes and what part of the text was selected. Used with mobile InputFields
    /// </summary>
    public enum CaretPosition { None, Left, Right }


    #region ENUM Definitions
    public enum TextureMappingOptions { Character, Line, Paragraph, MatchAspect }

    public enum MaskingOffsetMode { Percentage, Pixel }
    #endregion

    public enum Compute_DistanceTransform_EventTypes { Processing, Completed }
}
