/*
 * A WPF user control for editing an ellipse annotation's stroke color, stroke width, dash style
 * and fill flag. GetAnnotationProperties reads the current control values into a new
 * AnnotationProperties, and SetAnnotationProperties writes one back into the controls. When the
 * user edits a control, its handler raises OnPropertiesChanged. The shared _Updating flag is set
 * while code assigns values, so those assignments raise no notification.
 */
namespace Imaging.Reports.AnnotationDialog
{
    using System;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Forms;
    using System.Windows.Media;
    using System.Windows.Controls;
    using System.Windows.Shapes;

    public partial class EllipseProperties : System.Windows.Controls.UserControl, IPropertiesControl
    {
        #region OnPropertiesChanged Event

        /// <summary>
        /// The event carries no arguments, so subscribers call GetAnnotationProperties to read the
        /// new values.
        /// </summary>
        public event PropertiesChanged OnPropertiesChanged;

        private void RaisePropertiesChanged()
        {
            if (OnPropertiesChanged != null)
            {
                OnPropertiesChanged();
            }
        }

        #endregion //OnPropertiesChanged Event

        #region Members
        /// <summary>
        /// True while code rather than the user is assigning control values; every handler except
        /// the color button's checks it before notifying.
        /// </summary>
        private bool _Updating = false;
        #endregion

        #region Constructor

        public EllipseProperties()
        {
            InitializeComponent();
            // Index 0 maps to the solid dash style in the switch below.
            PenStyle.SelectedIndex = 0;
            // Width changes reach PenWidthValue_OnValueChanged through this subscription.
            PenWidthValue.OnValueChanged += PenWidthValue_OnValueChanged;
        }
        #endregion //Constructor

        #region Methods

        public AnnotationProperties GetAnnotationProperties()
        {
            AnnotationProperties props = new AnnotationProperties();

            // The cast assumes ColorBtn.Fill is a SolidColorBrush, which is what every assignment
            // in this class stores.
            props.StrokeColor = ((SolidColorBrush)ColorBtn.Fill).Color;
            props.StrokeWidth = (float)PenWidthValue.Value;
            // IsChecked is nullable, and .Value throws when it holds null.
            props.Filled = this.CbFilled.IsChecked.Value;

            // The indexes map as 0 Solid, 1 Dash, 2 DashDot, 3 DashDotDot, 4 Dot; any other index
            // leaves StrokeDashStyle untouched by this method.
            switch (PenStyle.SelectedIndex)
            {
                case 0:
                    props.StrokeDashStyle = DashStyles.Solid;
                    break;
                case 1:
                    props.StrokeDashStyle = DashStyles.Dash;
                    break;
                case 2:
                    props.StrokeDashStyle = DashStyles.DashDot;
                    break;
                case 3:
                    props.StrokeDashStyle = DashStyles.DashDotDot;
                    break;
                case 4:
                    props.StrokeDashStyle = DashStyles.Dot;
                    break;
            }           

            return props;
        }

        public void SetAnnotationProperties(AnnotationProperties props)
        {
            // Raising the flag first keeps the assignments below from firing OnPropertiesChanged;
            // it is cleared at the end.
            _Updating = true;

            ColorBtn.Fill = new SolidColorBrush(props.StrokeColor);
            PenWidthValue.Value = props.StrokeWidth;
            CbFilled.IsChecked = props.Filled;

            // These are reference comparisons against the shared DashStyles instances, so a style
            // matching none of them keeps the previous selection.
            if (props.StrokeDashStyle == DashStyles.Solid)
            {
                PenStyle.SelectedIndex = 0;
            }
            else if (props.StrokeDashStyle == DashStyles.Dash)
            {
                PenStyle.SelectedIndex = 1;
            }
            else if (props.StrokeDashStyle == DashStyles.DashDot)
            {
                PenStyle.SelectedIndex = 2;
            }
            else if (props.StrokeDashStyle == DashStyles.DashDotDot)
            {
                PenStyle.SelectedIndex = 3;
            }
            else if (props.StrokeDashStyle == DashStyles.Dot)
            {
                PenStyle.SelectedIndex = 4;
            }

            _Updating = false;
        }

        public string GetAnnotationType()
        {
            return "Ellipse";
        }
        #endregion //Methods

        #region Properties

        public Color PenColor
        {
            get { return ((SolidColorBrush)ColorBtn.Fill).Color; }
            set { ColorBtn.Fill = new SolidColorBrush(value); }
        }

        public double PenWidth
        {
            get { return PenWidthValue.Value; }
            set
            {
                // The guard keeps a programmatic width change from notifying listeners.
                _Updating = true;
                PenWidthValue.Value = value; 
                _Updating = false;
            }
        }

        public int PenStyleIndex
        {
            get { return PenStyle.SelectedIndex; }
            set
            {
                _Updating = true;
                PenStyle.SelectedIndex = value; 
                _Updating = false;
            }
        }

        public bool IsCbFilledChecked
        {
            get { return CbFilled.IsChecked.Value; }
            set
            {
                _Updating = true;
                CbFilled.IsChecked = value;
                _Updating = false;
            }
        }
        #endregion

        #region Control Events

        /// <summary>
        /// Shows a modal Windows Forms color dialog; only OK applies the color and notifies, while
        /// Cancel leaves everything unchanged.
        /// </summary>
        private void ColorBtn_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ColorDialog dlg = new ColorDialog();

            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Only R, G and B are copied and FromRgb sets alpha to 255, so a color chosen here
                // is fully opaque.
                ColorBtn.Fill = new SolidColorBrush(System.Windows.Media.Color.FromRgb(dlg.Color.R, dlg.Color.G, dlg.Color.B));
                this.RaisePropertiesChanged();
            }

            // Dispose runs whether or not OK was chosen.
            dlg.Dispose();
        }

        private void PenWidthValue_OnValueChanged(object sender, double val)
        {
            if (!_Updating)
            {
                this.RaisePropertiesChanged();
            }
        }

        private void CbFilled_Checked(object sender, RoutedEventArgs e)
        {
            if (!_Updating)
            {
                this.RaisePropertiesChanged();
            }
        }

        /// <summary>
        /// Because both Checked and Unchecked notify, a toggle in either direction reports a
        /// change.
        /// </summary>
        private void CbFilled_Unchecked(object sender, RoutedEventArgs e)
        {
            if (!_Updating)
            {
                this.RaisePropertiesChanged();
            }
        }

        /// <summary>
        /// This handler follows the same _Updating guard as the other handlers.
        /// </summary>
        private void PenStyleValue_SelectionChanged(object sender, EventArgs e)
        {
            if (!_Updating)
            {
                this.RaisePropertiesChanged();
            }
        }
        #endregion //Control Events
    }
}
