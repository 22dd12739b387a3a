namespace Imaging.Reports.AnnotationDialog
{
    using System.Windows.Media;

    /// <summary>
    /// The properties of an annotation that the property panels show and edit.
    /// </summary>
    public class AnnotationProperties
    {
        public Color StrokeColor { get; set; }

        public float StrokeWidth { get; set; }

        public bool Filled { get; set; }

        public DashStyle StrokeDashStyle { get; set; }

        public bool Anonymizer { get; set; }

        public Color FontColor { get; set; }

        public string FontName { get; set; }

        public float FontSize { get; set; }

        /// <summary>
        /// Flags: 1 bold, 2 italic, 4 underline, 8 strikethrough.
        /// </summary>
        public byte FontStyle { get; set; }

        public bool ShowBorder { get; set; }

        public Color BorderColor { get; set; }
    }
}
