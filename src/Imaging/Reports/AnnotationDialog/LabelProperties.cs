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

    public class LabelProperties : UserControl, IPropertiesControl, IComponentConnector
    {

        #region Event Handlers

        public event PropertiesChanged OnPropertiesChanged;

        public LabelProperties()
        {
            this.InitializeComponent();

            this.TxtFontName.Text = "Verdana";
            this.FontSizeValue.Value = 12;
            this.FontSizeValue.OnValueChanged += this.FontSizeValue_OnValueChanged;
        }

        #endregion



        #region Implementation of IPropertiesControl

        public AnnotationProperties GetAnnotationProperties()
        {
            AnnotationProperties retVal = new AnnotationProperties();

            retVal.FontColor =
                ((SolidColorBrush)this.ColorBtn.Fill).Color;

            retVal.FontName = this.TxtFontName.Text;
            retVal.FontSize = (float)this.FontSizeValue.Value;

            byte val = 0;
            if (this.FontStyleBold.IsChecked == true)
                val |= 1;

            if (this.FontStyleItalic.IsChecked == true)
                val |= 2;

            if (this.FontStyleUnderline.IsChecked == true)
                val |= 4;

            if (this.FontStyleStrikethrough.IsChecked == true)
                val |= 8;

            retVal.FontStyle = val;

            if (this.ShowBorder.IsChecked.Value)
                retVal.ShowBorder = true;
            else
                retVal.ShowBorder = false;

            retVal.BorderColor =
                ((SolidColorBrush)this.BorderColorBtn.Fill).Color;

            return retVal;
        }

        public void SetAnnotationProperties(AnnotationProperties props)
        {
            this._Updating = true;

            this.ColorBtn.Fill = new SolidColorBrush(props.FontColor);

            this.TxtFontName.Text = props.FontName;
            this.FontSizeValue.Value = props.FontSize;

            this.FontStyleBold.IsChecked = false;
            this.FontStyleItalic.IsChecked = false;
            this.FontStyleUnderline.IsChecked = false;
            this.FontStyleStrikethrough.IsChecked = false;

            if ((props.FontStyle & 1) != 0)
                this.FontStyleBold.IsChecked = true;
            if ((props.FontStyle & 2) != 0)
                this.FontStyleItalic.IsChecked = true;
            if ((props.FontStyle & 4) != 0)
                this.FontStyleUnderline.IsChecked = true;
            if ((props.FontStyle & 8) != 0)
                this.FontStyleStrikethrough.IsChecked = true;

            this.ShowBorder.IsChecked = props.ShowBorder;

            this.BorderColorBtn.Fill = new SolidColorBrush(props.BorderColor);


            this._Updating = false;
        }

        /// <summary>
        /// Get the name of the annotation type that this dialog applies to.
        /// </summary>
        /// <returns></returns>
        public string GetAnnotationType()
        {
            return "Label";
        }

        #endregion

        #region Properties

        public string FontName
        {
            get
            {
                return this.TxtFontName.Text;
            }
            set
            {
                this._Updating = true;
                this.TxtFontName.Text = value;
                this._Updating = false;
            }
        }

        public float FontSize
        {
            get
            {
                return (float)this.FontSizeValue.Value;
            }
            set
            {
                this._Updating = true;
                this.FontSizeValue.Value = value;
                this._Updating = false;
            }
        }

        public System.Windows.Media.Color FontColor
        {
            get
            {
                return ((SolidColorBrush)this.ColorBtn.Fill).Color;
            }
            set
            {
                this._Updating = true;
                ((SolidColorBrush)this.ColorBtn.Fill).Color = value;
                this._Updating = false;
            }
        }

        public System.Windows.Media.Color BorderColor
        {
            get
            {
                return ((SolidColorBrush)this.BorderColorBtn.Fill).Color;
            }
            set
            {
                this._Updating = true;
                ((SolidColorBrush)this.BorderColorBtn.Fill).Color = value;
                this._Updating = false;
            }
        }

        public bool IsFontStyleBoldChecked
        {
            get
            {
                return this.FontStyleBold.IsChecked.Value;
            }
            set
            {
                this._Updating = true;
                this.FontStyleBold.IsChecked = value;
                this._Updating = false;
            }
        }

        public bool IsFontStyleItalicChecked
        {
            get
            {
                return this.FontStyleItalic.IsChecked.Value;
            }
            set
            {
                this._Updating = true;
                this.FontStyleItalic.IsChecked = value;
                this._Updating = false;
            }
        }

        public bool IsFontStyleUnderlineChecked
        {
            get
            {
                return this.FontStyleUnderline.IsChecked.Value;
            }
            set
            {
                this._Updating = true;
                this.FontStyleUnderline.IsChecked = value;
                this._Updating = false;
            }
        }

        public bool IsFontStyleStrikethroughChecked
        {
            get
            {
                return this.FontStyleStrikethrough.IsChecked.Value;
            }
            set
            {
                this._Updating = true;
                this.FontStyleStrikethrough.IsChecked = value;
                this._Updating = false;
            }
        }

        public bool IsShowBorderChecked
        {
            get
            {
                return this.ShowBorder.IsChecked.Value;
            }
            set
            {
                this._Updating = true;
                this.ShowBorder.IsChecked = value;
                this._Updating = false;
            }
        }

        #endregion

        private bool _Updating;

        /// <summary>
        /// Selection of anything has changed.  Fire an event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectionChanged(object sender, RoutedEventArgs e)
        {
            if (!this._Updating && this.OnPropertiesChanged != null)
                this.OnPropertiesChanged();
        }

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

        private void BorderColorBtn_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            System.Windows.Forms.ColorDialog dlg = new System.Windows.Forms.ColorDialog();

            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.BorderColorBtn.Fill = new SolidColorBrush(System.Windows.Media.Color.FromRgb(dlg.Color.R, dlg.Color.G, dlg.Color.B));

                if (this.OnPropertiesChanged != null)
                    this.OnPropertiesChanged();
            }

            dlg.Dispose();
        }

        private void FontSelectBtn_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FontDialog dlg = new System.Windows.Forms.FontDialog();

            System.Drawing.FontStyle style = System.Drawing.FontStyle.Regular;
            if (this.FontStyleBold.IsChecked == true)
                style |= System.Drawing.FontStyle.Bold;
            if (this.FontStyleItalic.IsChecked == true)
                style |= System.Drawing.FontStyle.Italic;
            if (this.FontStyleUnderline.IsChecked == true)
                style |= System.Drawing.FontStyle.Underline;
            if (this.FontStyleStrikethrough.IsChecked == true)
                style |= System.Drawing.FontStyle.Strikeout;

            System.Drawing.Font f =
                new System.Drawing.Font(this.TxtFontName.Text, (float)this.FontSizeValue.Value, style);

            dlg.Font = f;

            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.TxtFontName.Text = dlg.Font.Name;
                this.FontSizeValue.Value = dlg.Font.Size;
                this.FontStyleBold.IsChecked = dlg.Font.Bold;
                this.FontStyleItalic.IsChecked = dlg.Font.Italic;
                this.FontStyleUnderline.IsChecked = dlg.Font.Underline;
                this.FontStyleStrikethrough.IsChecked = dlg.Font.Strikeout;

                if (this.OnPropertiesChanged != null)
                    this.OnPropertiesChanged();
            }

            dlg.Dispose();
            f.Dispose();
        }

        private void BorderStyle_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!this._Updating && this.OnPropertiesChanged != null)
                this.OnPropertiesChanged();
        }

        private void FontSizeValue_OnValueChanged(object sender, double val)
        {
            if (!this._Updating && this.OnPropertiesChanged != null)
                this.OnPropertiesChanged();
        }

        private void BorderWidthValue_OnValueChanged(object sender, double val)
        {
            if (!this._Updating && this.OnPropertiesChanged != null)
                this.OnPropertiesChanged();
        }

        #region IComponentConnector Methods

        internal System.Windows.Shapes.Rectangle ColorBtn;
        internal System.Windows.Controls.TextBlock TxtFontName;
        internal System.Windows.Controls.Button FontSelectBtn;
        internal NumericSpinner FontSizeValue;
        internal System.Windows.Controls.CheckBox FontStyleBold;
        internal System.Windows.Controls.CheckBox FontStyleUnderline;
        internal System.Windows.Controls.CheckBox FontStyleItalic;
        internal System.Windows.Controls.CheckBox FontStyleStrikethrough;
        internal System.Windows.Controls.CheckBox ShowBorder;
        internal System.Windows.Shapes.Rectangle BorderColorBtn;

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
            System.Uri resourceLocater = new System.Uri("/BELVIVEL.Utility;component/annotationdialog/labelproperties.xaml", System.UriKind.Relative);

#line 1 "..\..\AnnotationDialog\LabelProperties.xaml"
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

#line 9 "..\..\AnnotationDialog\LabelProperties.xaml"
                    this.ColorBtn = ((System.Windows.Shapes.Rectangle)(target));

#line default
#line hidden

#line 9 "..\..\AnnotationDialog\LabelProperties.xaml"
                    this.ColorBtn.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.ColorBtn_MouseLeftButtonUp);

#line default
#line hidden
                    return;
                case 2:

#line 16 "..\..\AnnotationDialog\LabelProperties.xaml"
                    this.TxtFontName = ((System.Windows.Controls.TextBlock)(target));

#line default
#line hidden
                    return;
                case 3:

#line 18 "..\..\AnnotationDialog\LabelProperties.xaml"
                    this.FontSelectBtn = ((System.Windows.Controls.Button)(target));

#line default
#line hidden

#line 18 "..\..\AnnotationDialog\LabelProperties.xaml"
                    this.FontSelectBtn.Click += new System.Windows.RoutedEventHandler(this.FontSelectBtn_Click);

#line default
#line hidden
                    return;
                case 4:
                    this.FontSizeValue = ((Imaging.Reports.AnnotationDialog.NumericSpinner)(target));
                    return;
                case 5:

#line 34 "..\..\AnnotationDialog\LabelProperties.xaml"
                    this.FontStyleBold = ((System.Windows.Controls.CheckBox)(target));

#line default
#line hidden

#line 34 "..\..\AnnotationDialog\LabelProperties.xaml"
                    this.FontStyleBold.Checked += new System.Windows.RoutedEventHandler(this.SelectionChanged);

#line default
#line hidden

#line 34 "..\..\AnnotationDialog\LabelProperties.xaml"
                    this.FontStyleBold.Unchecked += new System.Windows.RoutedEventHandler(this.SelectionChanged);

#line default
#line hidden
                    return;
                case 6:

#line 35 "..\..\AnnotationDialog\LabelProperties.xaml"
                    this.FontStyleUnderline = ((System.Windows.Controls.CheckBox)(target));

#line default
#line hidden

#line 35 "..\..\AnnotationDialog\LabelProperties.xaml"
                    this.FontStyleUnderline.Checked += new System.Windows.RoutedEventHandler(this.SelectionChanged);

#line default
#line hidden

#line 35 "..\..\AnnotationDialog\LabelProperties.xaml"
                    this.FontStyleUnderline.Unchecked += new System.Windows.RoutedEventHandler(this.SelectionChanged);

#line default
#line hidden
                    return;
                case 7:

#line 36 "..\..\AnnotationDialog\LabelProperties.xaml"
                    this.FontStyleItalic = ((System.Windows.Controls.CheckBox)(target));

#line default
#line hidden

#line 36 "..\..\AnnotationDialog\LabelProperties.xaml"
                    this.FontStyleItalic.Checked += new System.Windows.RoutedEventHandler(this.SelectionChanged);

#line default
#line hidden

#line 36 "..\..\AnnotationDialog\LabelProperties.xaml"
                    this.FontStyleItalic.Unchecked += new System.Windows.RoutedEventHandler(this.SelectionChanged);

#line default
#line hidden
                    return;
                case 8:

#line 37 "..\..\AnnotationDialog\LabelProperties.xaml"
                    this.FontStyleStrikethrough = ((System.Windows.Controls.CheckBox)(target));

#line default
#line hidden

#line 37 "..\..\AnnotationDialog\LabelProperties.xaml"
                    this.FontStyleStrikethrough.Checked += new System.Windows.RoutedEventHandler(this.SelectionChanged);

#line default
#line hidden

#line 37 "..\..\AnnotationDialog\LabelProperties.xaml"
                    this.FontStyleStrikethrough.Unchecked += new System.Windows.RoutedEventHandler(this.SelectionChanged);

#line default
#line hidden
                    return;
                case 9:

#line 39 "..\..\AnnotationDialog\LabelProperties.xaml"
                    this.ShowBorder = ((System.Windows.Controls.CheckBox)(target));

#line default
#line hidden

#line 39 "..\..\AnnotationDialog\LabelProperties.xaml"
                    this.ShowBorder.Checked += new System.Windows.RoutedEventHandler(this.SelectionChanged);

#line default
#line hidden

#line 39 "..\..\AnnotationDialog\LabelProperties.xaml"
                    this.ShowBorder.Unchecked += new System.Windows.RoutedEventHandler(this.SelectionChanged);

#line default
#line hidden
                    return;
                case 10:

#line 40 "..\..\AnnotationDialog\LabelProperties.xaml"
                    this.BorderColorBtn = ((System.Windows.Shapes.Rectangle)(target));

#line default
#line hidden

#line 40 "..\..\AnnotationDialog\LabelProperties.xaml"
                    this.BorderColorBtn.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(this.BorderColorBtn_MouseLeftButtonUp);

#line default
#line hidden
                    return;
            }
            this._contentLoaded = true;
        }

        #endregion
    }
}
