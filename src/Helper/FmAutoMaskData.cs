/*
 * Describes the rows of an auto mask as plain data. Each row class fixes its EFmAutoMaskType in
 * its constructor, so code that reads ElementType knows which class to cast to. Checkbox and
 * slider rows read their value through ProvideValue and report changes through ValueChanged, so
 * the values stay in the caller's own variables, as sound and volume do in the example.
 */
using System;
using System.Collections.Generic;

namespace LorroMex.Helper
{
    /// <summary>
    /// Separator has no subclass of its own; each of the other kinds has exactly one data class
    /// below.
    /// </summary>
    public enum EFmAutoMaskType
    {
        Separator,
        EmptySeparator,
        TitleValue,
        Checkbox,
        Slider
    }

    /// <summary>
    /// The rows of an auto mask, in the order they are shown.
    /// </summary>
    public class FmAutoMaskCollection
    {
        public List<FmAutoMaskData> Items = new List<FmAutoMaskData>();
    }

    /// <summary>
    /// One row; a plain instance with ElementType Separator is a separator line.
    /// </summary>
    public class FmAutoMaskData
    {
        public FmAutoMaskData(EFmAutoMaskType elementType)
        {
            ElementType = elementType;
        }

        /// <summary>
        /// Only the constructor sets this, so a row's kind cannot change after it is created.
        /// </summary>
        public EFmAutoMaskType ElementType { get; private set; }
    }

    public class FmAutoMaskEmptySeparator : FmAutoMaskData
    {
        public FmAutoMaskEmptySeparator() : base(EFmAutoMaskType.EmptySeparator)
        {
        }

        /// <summary>
        /// Defaults to one line when it is not set.
        /// </summary>
        public int NumberOfLines { get; set; } = 1;
    }

    public class FmAutoMaskTitleValueData : FmAutoMaskData
    {
        public FmAutoMaskTitleValueData() : base(EFmAutoMaskType.TitleValue)
        {
        }

        public string Title { get; set; }
        public string Value { get; set; }
    }

    public class FmAutoMaskCheckboxData : FmAutoMaskData
    {
        public FmAutoMaskCheckboxData() : base(EFmAutoMaskType.Checkbox)
        {
        }

        public string Title { get; set; }
        public string Subtitle { get; set; }
        /// <summary>
        /// This is a function rather than a stored value, so each call reads the caller's current
        /// state.
        /// </summary>
        public Func<bool> ProvideValue { get; set; }
        public Action<bool> ValueChanged { get; set; }
    }

    public class FmAutoMaskSliderData : FmAutoMaskData
    {
        public FmAutoMaskSliderData() : base(EFmAutoMaskType.Slider)
        {
        }

        public string Title { get; set; }
        public string Subtitle { get; set; }
        public float Min { get; set; }
        public float Max { get; set; }
        public int NumSteps { get; set; }
        public bool ShowPercentValue { get; set; }
        public Func<float> ProvideValue { get; set; }
        public Action<float> ValueChanged { get; set; }
        /// <summary>
        /// Turns a value into its shown text. In the example, the format "Stufe {0:f0} von 10"
        /// turns 5 into "Stufe 5 von 10".
        /// </summary>
        public Func<float, string> ProvideValueDescription { get; set; }
    }
}
