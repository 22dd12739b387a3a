namespace Imaging.Reports.AnnotationDialog
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Shapes;

    public class RectangleProperties : UserControl, IPropertiesControl, System.Windows.Markup.IComponentConnector
    {

        #region Event Handlers

        public event PropertiesChanged OnPropertiesChanged;

        public RectangleProperties()
        {
            this.InitializeComponent();

            this.PenStyle.SelectedIndex = 0;
            this.PenWidthValue.OnValueChanged += this.PenWidthValue_OnValueChanged;
        }

        #endregion



        /// <summary>
        /// Get the resultant annotation properties
        /// </summary>
        /// <returns></returns>
        public AnnotationProperties GetAnnotationProperties()
        {
            AnnotationProperties retVal = new AnnotationProperties();

            retVal.StrokeColor =
                ((SolidColorBrush)this.ColorBtn.Fill).Color;
            retVal.StrokeWidth = (float)this.PenWidthValue.Value;
            retVal.Filled = this.CbFilled.IsChecked.Value;
            retVal.Anonymizer = this.CbAnonymizer.IsChecked.Value;

            switch (this.PenStyle.SelectedIndex)
            {
                case 0:
                    retVal.StrokeDashStyle = DashStyles.Solid;
                    break;
                case 1:
                    retVal.StrokeDashStyle = DashStyles.Dash;
                    break;
                case 2:
                    retVal.StrokeDashStyle = DashStyles.DashDot;
                    break;
                case 3:
                    retVal.StrokeDashStyle = DashStyles.DashDotDot;
                    break;
                case 4:
                    retVal.StrokeDashStyle = DashStyles.Dot;
                    break;
            }

            return retVal;
        }

        /// <summary>
        /// Set the annotation properties.
        /// </summary>
        /// <param name="props"></param>
        public void SetAnnotationProperties(AnnotationProperties props)
        {
            this._Updating = true;

            this.ColorBtn.Fill = new SolidColorBrush(props.StrokeColor);
            this.PenWidthValue.Value = props.StrokeWidth;
            this.CbFilled.IsChecked = props.Filled;
            this.CbAnonymizer.IsChecked = props.Anonymizer;

            if (props.StrokeDashStyle == DashStyles.Solid)
                this.PenStyle.SelectedIndex = 0;
            else if (props.StrokeDashStyle == DashStyles.Dash)
                this.PenStyle.SelectedIndex = 1;
            else if (props.StrokeDashStyle == DashStyles.DashDot)
                this.PenStyle.SelectedIndex = 2;
            else if (props.StrokeDashStyle == DashStyles.DashDotDot)
                this.PenStyle.SelectedIndex = 3;
            else if (props.StrokeDashStyle == DashStyles.Dot)
                this.PenStyle.SelectedIndex = 4;

            this._Updating = false;
        }

        /// <summary>
        /// Get the name of the annotation type that this dialog applies to.
        /// </summary>
        /// <returns></returns>
        public string GetAnnotationType()
        {
            return "Rectangle";
        }

        #region Properties

        public System.Windows.Media.Color PenColor
        {
            get
            {
                return ((SolidColorBrush)this.ColorBtn.Fill).Color;
            }
            set
            {
                this.ColorBtn.Fill = new System.Windows.Media.SolidColorBrush(value);
            }
        }

        public double PenWidth
        {
            get
            {
                return this.PenWidthValue.Value;
            }
            set
            {
                this._Updating = true;
                this.PenWidthValue.Value = value;
                this._Updating = false;
            }
        }

        public int PenStyleIndex
        {
            get
            {
                return this.PenStyle.SelectedIndex;
            }
            set
            {
                this._Updating = true;
                this.PenStyle.SelectedIndex = value;
                this._Updating = false;
            }
        }

        public bool IsCbFilledChecked
        {
            get
            {
                return this.CbFilled.IsChecked.Value;
            }
            set
            {
                this._Updating = true;
                this.CbFilled.IsChecked = value;
                this._Updating = false;
            }
        }

        public bool IsCbAnonymizerChecked
        {
            get
            {
                return this.CbAnonymizer.IsChecked.Value;
            }
            set
            {
                this._Updating = true;
                this.CbAnonymizer.IsChecked = value;
                this._Updating = false;
            }
        }

        #endregion

        private void ColorBtn_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            System.Windows.Forms.ColorDialog dlg = new System.Windows.Forms.ColorDialog();

            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.ColorBtn.Fill = new SolidColorBrush(System.Windows.Media.Color.FromRgb(dlg.Color.R, dlg.Color.G, dlg.Color.B));

                if (this.OnPropertiesChanged != null)
                    this.OnPropertiesChanged();
            }
            
            dlg.Dispose();
        }

        private bool _Updating;

        private void PenWidthValue_OnValueChanged(object sender, double val)
        {
            if (!this._Updating && this.OnPropertiesChanged != null)
                this.OnPropertiesChanged();
        }

        private void CbFilled_Checked(object sender, RoutedEventArgs e)
        {
            if (!this._Updating && this.OnPropertiesChanged != null)
                this.OnPropertiesChanged();
        }

        private void CbFilled_Unchecked(object sender, RoutedEventArgs e)
        {
            if (!this._Updating && this.OnPropertiesChanged != null)
                this.OnPropertiesChanged();
        }

        private void CbAnonymizer_Checked(object sender, RoutedEventArgs e)
        {
            if (!this._Updating && this.OnPropertiesChanged != null)
                this.OnPropertiesChanged();
        }

        private void CbAnonymizer_Unchecked(object sender, RoutedEventArgs e)
        {
            if (!this._Updating && this.OnPropertiesChanged != null)
                this.OnPropertiesChanged();
        }

        private void PenStyleValue_SelectionChanged(object sender, EventArgs e)
        {
            if (!this._Updating && this.OnPropertiesChanged != null)
                this.OnPropertiesChanged();
        }

        #region IComponentConnector Methods

        internal System.Windows.Shapes.Rectangle ColorBtn;
        internal NumericSpinner PenWidthValue;
        internal System.Windows.Controls.ComboBox PenStyle;
        internal System.Windows.Controls.CheckBox CbFilled;
        internal System.Windows.Controls.CheckBox CbAnonymizer;

        private bool _contentLoaded;

        /// <summary>
        /// InitializeComponent
        /// </summary>
        [GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [DebuggerNonUserCodeAttribute()]
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/BELVIVEL.Utility;component/annotationdialog/rectangleproperties.xaml", System.UriKind.Relative);

#line 1 "..\..\AnnotationDialog\RectangleProperties.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);

#line default
#line hidden
        }

        [GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [DebuggerNonUserCodeAttribute()]
        internal System.Delegate _CreateDelegate(System.Type delegateType, string handler)
        {
            return System.Delegate.CreateDelegate(delegateType, this, handler);
        }

        [GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [DebuggerNonUserCodeAttribute()]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:

#line 11 "..\..\AnnotationDialog\RectangleProperties.xaml"
                    this.ColorBtn = ((System.Windows.Shapes.Rectangle)(target));

#line default
#line hidden

#line 11 "..\..\AnnotationDialog\RectangleProperties.xaml"
                    this.ColorBtn.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.ColorBtn_MouseLeftButtonUp);

#line default
#line hidden
                    return;
                case 2:
                    this.PenWidthValue = ((Imaging.Reports.AnnotationDialog.NumericSpinner)(target));
                    return;
                case 3:

#line 22 "..\..\AnnotationDialog\RectangleProperties.xaml"
                    this.PenStyle = ((System.Windows.Controls.ComboBox)(target));

#line default
#line hidden

#line 22 "..\..\AnnotationDialog\RectangleProperties.xaml"
                    this.PenStyle.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.PenStyleValue_SelectionChanged);

#line default
#line hidden
                    return;
                case 4:

#line 27 "..\..\AnnotationDialog\RectangleProperties.xaml"
                    this.CbFilled = ((System.Windows.Controls.CheckBox)(target));

#line default
#line hidden

#line 27 "..\..\AnnotationDialog\RectangleProperties.xaml"
                    this.CbFilled.Checked += new System.Windows.RoutedEventHandler(this.CbFilled_Checked);

#line default
#line hidden

#line 27 "..\..\AnnotationDialog\RectangleProperties.xaml"
                    this.CbFilled.Unchecked += new System.Windows.RoutedEventHandler(this.CbFilled_Unchecked);

#line default
#line hidden
                    return;
                case 5:

#line 30 "..\..\AnnotationDialog\RectangleProperties.xaml"
                    this.CbAnonymizer = ((System.Windows.Controls.CheckBox)(target));

#line default
#line hidden

#line 30 "..\..\AnnotationDialog\RectangleProperties.xaml"
                    this.CbAnonymizer.Checked += new System.Windows.RoutedEventHandler(this.CbAnonymizer_Checked);

#line default
#line hidden

#line 30 "..\..\AnnotationDialog\RectangleProperties.xaml"
                    this.CbAnonymizer.Unchecked += new System.Windows.RoutedEventHandler(this.CbAnonymizer_Unchecked);

#line default
#line hidden
                    return;
            }
            this._contentLoaded = true;
        }
        #endregion
    }
}
