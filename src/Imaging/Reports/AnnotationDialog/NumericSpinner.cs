namespace Imaging.Reports.AnnotationDialog
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;

    public class NumericSpinner : UserControl, IComponentConnector
    {
        #region Events & Event Handlers

        public event SpinnerValueChanged OnValueChanged;

        /// <summary>
        /// Constructor
        /// </summary>
        public NumericSpinner()
        {
            this.InitializeComponent();
        }

        #endregion


        /// <summary>
        /// Current value.  Call the event handler if registered
        /// </summary>
        private double _Value;

        /// <summary>
        /// MininumValue.
        /// </summary>
        private double _MinVal;

        /// <summary>
        /// MaxValue.
        /// </summary>
        private double _MaxVal = 10;

        /// <summary>
        /// Step for up/down.
        /// </summary>
        private double _StepVal = 1;

        /// <summary>
        /// Value
        /// </summary>
        public double Value
        {
            get
            {
                return this._Value;
            }
            set
            {
                this._Value = value;

                if (this._Value > this._MaxVal)
                    this._Value = this._MaxVal;

                if (this._Value < this._MinVal)
                    this._Value = this._MinVal;

                this.ValueLabel.Content = this._Value.ToString("N"+this._DecimalPlaces);

                if (this.OnValueChanged != null)
                    this.OnValueChanged(this, this._Value);
            }
        }

        /// <summary>
        /// MinValue
        /// </summary>
        public double Min
        {
            get
            {
                return this._MinVal;
            }
            set
            {
                this._MinVal = value;

                if (this._Value < this._MinVal)
                {
                    this._Value = this._MinVal;
                    this.ValueLabel.Content = this._Value.ToString("N" + this._DecimalPlaces);
                }
            }
        }

        /// <summary>
        /// MaxValue.
        /// </summary>
        public double Max
        {
            get
            {
                return this._MaxVal;
            }
            set
            {
                this._MaxVal = value;

                if (this._Value > this._MaxVal)
                {
                    this._Value = this._MaxVal;
                    this.ValueLabel.Content = this._Value.ToString("N" + this._DecimalPlaces);
                }
            }
        }

        /// <summary>
        /// Interval when up/down is pressed.
        /// </summary>
        public double Interval
        {
            get
            {
                return this._StepVal;
            }
            set
            {
                this._StepVal = value;
            }
        }

        /// <summary>
        /// Number of decimal places to display
        /// </summary>
        private int _DecimalPlaces = 1;

        public int DecimalPlaces
        {
            get
            {
                return this._DecimalPlaces;
            }
            set
            {
                this._DecimalPlaces = value;

                if (this._DecimalPlaces < 0)
                    this._DecimalPlaces = 0;

                this.ValueLabel.Content = this._Value.ToString("N" + this._DecimalPlaces);
            }
        }


        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Increment the value
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnUp_Click(object sender, RoutedEventArgs e)
        {
            this.Value = Math.Min(this.Max, this.Value + this.Interval);
        }

        /// <summary>
        /// Decrement the value
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnDown_Click(object sender, RoutedEventArgs e)
        {
            this.Value = Math.Max(this.Min, this.Value - this.Interval);
        }

        #region IComponentConnector Methods

        internal System.Windows.Controls.Label ValueLabel;
        internal System.Windows.Controls.Primitives.RepeatButton BtnUp;
        internal System.Windows.Controls.Primitives.RepeatButton BtnDown;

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
            System.Uri resourceLocater = new System.Uri("/BELVIVEL.Utility;component/annotationdialog/numericspinner.xaml", System.UriKind.Relative);

#line 1 "..\..\AnnotationDialog\NumericSpinner.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);

#line default
#line hidden
        }

        [GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [DebuggerNonUserCodeAttribute()]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:

#line 8 "..\..\AnnotationDialog\NumericSpinner.xaml"
                    ((Imaging.Reports.AnnotationDialog.NumericSpinner)(target)).Loaded += new System.Windows.RoutedEventHandler(this.UserControl_Loaded);

#line default
#line hidden
                    return;
                case 2:
                    this.ValueLabel = ((System.Windows.Controls.Label)(target));
                    return;
                case 3:

#line 15 "..\..\AnnotationDialog\NumericSpinner.xaml"
                    this.BtnUp = ((System.Windows.Controls.Primitives.RepeatButton)(target));

#line default
#line hidden

#line 15 "..\..\AnnotationDialog\NumericSpinner.xaml"
                    this.BtnUp.Click += new System.Windows.RoutedEventHandler(this.BtnUp_Click);

#line default
#line hidden
                    return;
                case 4:

#line 16 "..\..\AnnotationDialog\NumericSpinner.xaml"
                    this.BtnDown = ((System.Windows.Controls.Primitives.RepeatButton)(target));

#line default
#line hidden

#line 16 "..\..\AnnotationDialog\NumericSpinner.xaml"
                    this.BtnDown.Click += new System.Windows.RoutedEventHandler(this.BtnDown_Click);

#line default
#line hidden
                    return;
            }
            this._contentLoaded = true;
        }
        #endregion
    }
}
