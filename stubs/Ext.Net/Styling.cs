// Ext.NET stand-in: layout and look properties the pages set; the plain HTML does not use them.
using System;
using System.Web.UI.HtmlControls;

namespace Ext.Net
{
    public enum LabelAlign { Left, Top, Right }
    public enum DataLoadMode { Local, Remote }

    /// <summary>Selection modes of a grid's selection model.</summary>
    public static class SelectionMode
    {
        public const string Single = "Single";
        public const string Simple = "Simple";
        public const string Multi = "Multi";
    }

    public partial class Component
    {
        public string IconUrl { get; set; }
        public bool AnimateShadow { get; set; }
        public bool Shadow { get; set; }
        public string StyleSpec { get; set; }
        public bool AutoScroll { get; set; }
        public bool Border { get; set; }
        public int? Margin { get; set; }
        public int? Padding { get; set; }
        public string Layout { get; set; }
        public double ColumnWidth { get; set; }
        public LabelAlign LabelAlign { get; set; }
        public int LabelWidth { get; set; }
        public string LabelStyle { get; set; }
        public string Anchor { get; set; }
    }

    public partial class Callout
    {
        public int ShowDelay { get; set; }
        public int HideDelay { get; set; }
        public bool AutoHide { get; set; }
    }

    public static class ControlExtensions
    {
        /// <summary>Sends the image again in a DirectEvent answer.</summary>
        public static void Update(this HtmlImage image)
        {
            DirectResponse.Current.Images.Add(image);
        }
    }
}
