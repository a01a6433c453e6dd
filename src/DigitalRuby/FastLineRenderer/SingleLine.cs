using UnityEngine;

namespace DigitalRuby.FastLineRenderer
{
    /// <summary>
    /// Add attribute to a number property to display it on a single line
    /// </summary>
    public class SingleLineAttribute : PropertyAttribute
    {
        /// <summary>
        /// Marks a numeric field to be drawn on one line, with the given tooltip.
        /// </summary>
        public SingleLineAttribute(string tooltip) : base()
        {
            this.Tooltip = tooltip;
        }

        public string Tooltip { get; private set; }
    }

    /// <summary>
    /// Clamps a single line field
    /// </summary>
    public class SingleLineClampAttribute : SingleLineAttribute
    {
        /// <summary>
        /// Min and max are doubles so one attribute can clamp both int and float fields.
        /// </summary>
        public SingleLineClampAttribute(string tooltip, double minValue, double maxValue) : base(tooltip)
        {
            this.MinValue = minValue;
            this.MaxValue = maxValue;
        }

        public double MinValue { get; private set; }
        public double MaxValue { get; private set; }
    }
}
