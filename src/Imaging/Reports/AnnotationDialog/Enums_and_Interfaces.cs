namespace Imaging.Reports.AnnotationDialog
{
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Windows;

    /// <summary>
    /// Tool type.
    /// </summary>
    public enum AnnotationTool
    {
        None,

        // 5 Measurement options
        MeasurementDistance,
        MeasurementAngle,
        Measurement4Point,
        MeasurementArea,
        MeasurementPath,

        // 6 annotation options
        AnnotationLine,
        AnnotationArrow,
        AnnotationEllipse,
        AnnotationRectangle,
        AnnotationLabel,
        AnnotationFreehand,
    }

    /// <summary>
    /// Drag handle
    /// </summary>
    public enum AnnotationDragHandle
    {
        None,

        Start,
        End,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Point1,
        Point2,
        Point3,
        Point4,

        OffsetWholeObject
    }

    /// <summary>
    /// Drag handle
    /// </summary>
    public enum CalibrationCaliperDragHandle
    {
        None,

        Start,
        End,
    }

    /// <summary>
    /// The ordinal of each member is its position in the list, so inserting or reordering changes
    /// the numbers of every member after it.
    /// </summary>
    public enum AnnotationType
    {
        Line,
        Arrow,
        Ellipse,
        Rectangle,
        Label,
        Freehand,
        Distance,
        Angle3,
        Angle4,
        MeasurementLabel,
        Area,
        Path
    }

    /// <summary>
    /// Interface control that has annotation properties
    /// </summary>
    public interface IPropertiesControl
    {
        /// <summary>
        /// The label and rectangle panels suppress this while they are filling themselves from
        /// SetAnnotationProperties or their own property setters.
        /// </summary>
        event PropertiesChanged OnPropertiesChanged;

        /// <summary>
        /// Get the resultant properties from the interface control.
        /// </summary>
        /// <returns></returns>
        AnnotationProperties GetAnnotationProperties();

        /// <summary>
        /// Update the interface control with the desired properties
        /// </summary>
        /// <param name="props"></param>
        void SetAnnotationProperties(AnnotationProperties props);

        /// <summary>
        /// Get the name of the annotation type that this dialog applies to.
        /// </summary>
        /// <returns></returns>
        string GetAnnotationType();
    }

    /// <summary>
    /// Raised with no arguments, so a listener learns only that something changed and must call
    /// GetAnnotationProperties to read the new values.
    /// </summary>
    public delegate void PropertiesChanged();

    /// <summary>
    /// The value passed is the spinner's value after clamping to Min and Max, not the raw value
    /// that was set.
    /// </summary>
    public delegate void SpinnerValueChanged(object sender, double val);



}
