/*
 * A WPF user control for one cutting-parameter row, holding its label, description, value, step
 * increment, plus/minus commands and button states as dependency properties for XAML bindings.
 * Value and Increment bind two-way by default, so edits flow back to the bound source without an
 * explicit Mode. Setting MinValidValue or MaxValidValue copies the new bound into the
 * MinMaxDoubleValidationRule on the ParamValue text binding, which keeps validation in step with
 * the bound limits. Setting Increment recomputes IncrementIsZero, and ToString names the row by
 * its Label.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Plasma.Enumerations;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using Common.Validation;

namespace Plasma.Views.MainWindow
{
    public partial class ControlParamRow : UserControl
    {
        public static readonly DependencyProperty LabelProperty =
                        DependencyProperty.Register("Label", typeof(string), typeof(ControlParamRow),
                            new FrameworkPropertyMetadata(string.Empty));

        public static readonly DependencyProperty DescrProperty =
                        DependencyProperty.Register("Descr", typeof(string), typeof(ControlParamRow),
                            new FrameworkPropertyMetadata(string.Empty));

        /// <summary>
        /// Defaults to 0.0 and binds two-way by default, so a typed value is written back to the
        /// source unless a binding asks for OneWay.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
                         DependencyProperty.Register("Value", typeof(double), typeof(ControlParamRow),
                             new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// The default is NaN, not zero. The change callback does not run for the default, so
        /// IncrementIsZero keeps its own false default until Increment is actually set.
        /// </summary>
        public static readonly DependencyProperty IncrementProperty =
                            DependencyProperty.Register("Increment", typeof(double), typeof(ControlParamRow),
                                new FrameworkPropertyMetadata(double.NaN,
                                                              FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                                                              IncrementChangedCallback));

        /// <summary>
        /// Derived state written by IncrementChangedCallback; a value set from outside is
        /// overwritten the next time Increment changes.
        /// </summary>
        public static readonly DependencyProperty IncrementIsZeroProperty =
                            DependencyProperty.Register("IncrementIsZero", typeof(bool), typeof(ControlParamRow),
                                new FrameworkPropertyMetadata(false));

        public static readonly DependencyProperty CommandMinusProperty =
                            DependencyProperty.Register("CommandMinus", typeof(ICommand), typeof(ControlParamRow),
                                new FrameworkPropertyMetadata());

        public static readonly DependencyProperty CommandPlusProperty =
                            DependencyProperty.Register("CommandPlus", typeof(ICommand), typeof(ControlParamRow),
                                new FrameworkPropertyMetadata());

        public static readonly DependencyProperty ParameterProperty =
                            DependencyProperty.Register("Parameter", typeof(CuttingParameterType), typeof(ControlParamRow),
                                new FrameworkPropertyMetadata());

        /// <summary>
        /// The callback runs only on a change, so the double.MinValue default is never pushed into
        /// the validation rule; the rule keeps whatever Min it was built with until a bound is set.
        /// </summary>
        public static readonly DependencyProperty MinValidValueProperty =
                           DependencyProperty.Register("MinValidValue", typeof(double), typeof(ControlParamRow),
                           new FrameworkPropertyMetadata(double.MinValue, MinValidValueChangedCallback));

        /// <summary>
        /// Same as the minimum: the double.MaxValue default reaches the rule only if the property
        /// is set to a different value.
        /// </summary>
        public static readonly DependencyProperty MaxValidValueProperty =
                            DependencyProperty.Register("MaxValidValue", typeof(double), typeof(ControlParamRow),
                            new FrameworkPropertyMetadata(double.MaxValue, MaxValidValueChangedCallback));

        /// <summary>
        /// The four button-state properties only store values for bindings; nothing in this class
        /// reads or changes them.
        /// </summary>
        public static readonly DependencyProperty BtnPlusIsEnabledProperty =
                            DependencyProperty.Register("BtnPlusIsEnabled", typeof(bool), typeof(ControlParamRow),
                            new FrameworkPropertyMetadata());

        public static readonly DependencyProperty BtnPlusIsCheckedProperty =
                            DependencyProperty.Register("BtnPlusIsChecked", typeof(bool), typeof(ControlParamRow),
                            new FrameworkPropertyMetadata());

        public static readonly DependencyProperty BtnMinusIsEnabledProperty =
                            DependencyProperty.Register("BtnMinusIsEnabled", typeof(bool), typeof(ControlParamRow),
                            new FrameworkPropertyMetadata());

        public static readonly DependencyProperty BtnMinusIsCheckedProperty =
                            DependencyProperty.Register("BtnMinusIsChecked", typeof(bool), typeof(ControlParamRow),
                            new FrameworkPropertyMetadata());

        /// <summary>
        /// Uses plain PropertyMetadata with a default of true, so the increment block is shown
        /// unless a binding or setter turns it off.
        /// </summary>
        public static readonly DependencyProperty ShowIncrementBlockProperty =
                            DependencyProperty.Register("ShowIncrementBlock", typeof(bool), typeof(ControlParamRow),
                            new PropertyMetadata(true));

        public ControlParamRow()
        {
            // Builds the child elements; the min/max callbacks dereference ParamValue, so they
            // depend on it existing when they run.
            InitializeComponent();
        }

        #region CLR Wrappers

        /// <summary>
        /// The wrappers only forward to GetValue and SetValue. WPF bindings and styles set the
        /// dependency property directly and skip these setters, which is why the side effects sit
        /// in the static change callbacks.
        /// </summary>
        public string Label
        {
            get
            {
                return (string)GetValue(LabelProperty);
            }
            set
            {
                SetValue(LabelProperty, value);
            }
        }

        public string Descr
        {
            get
            {
                return (string)GetValue(DescrProperty);
            }
            set
            {
                SetValue(DescrProperty, value);
            }
        }

        public double Value
        {
            get
            {
                return (double)GetValue(ValueProperty);
            }
            set
            {
                SetValue(ValueProperty, value);
            }
        }

        public double Increment
        {
            get
            {
                return (double)GetValue(IncrementProperty);
            }
            set
            {
                SetValue(IncrementProperty, value);
            }
        }

        public bool IncrementIsZero
        {
            get
            {
                return (bool)GetValue(IncrementIsZeroProperty);
            }
            set
            {
                SetValue(IncrementIsZeroProperty, value);
            }
        }

        public ICommand CommandMinus
        {
            get
            {
                return (ICommand)GetValue(CommandMinusProperty);
            }
            set
            {
                SetValue(CommandMinusProperty, value);
            }
        }

        public ICommand CommandPlus
        {
            get
            {
                return (ICommand)GetValue(CommandPlusProperty);
            }
            set
            {
                SetValue(CommandPlusProperty, value);
            }
        }

        public CuttingParameterType Parameter
        {
            get
            {
                return (CuttingParameterType)GetValue(ParameterProperty);
            }
            set
            {
                SetValue(ParameterProperty, value);
            }
        }

        public double MinValidValue
        {
            get
            {
                return (double)GetValue(MinValidValueProperty);
            }
            set
            {
                SetValue(MinValidValueProperty, value);
            }
        }

        public double MaxValidValue
        {
            get
            {
                return (double)GetValue(MaxValidValueProperty);
            }
            set
            {
                SetValue(MaxValidValueProperty, value);
            }
        }

        public bool BtnPlusIsEnabled
        {
            get
            {
                return (bool)GetValue(BtnPlusIsEnabledProperty);
            }
            set
            {
                SetValue(BtnPlusIsEnabledProperty, value);
            }
        }

        public bool BtnPlusIsChecked
        {
            get
            {
                return (bool)GetValue(BtnPlusIsCheckedProperty);
            }
            set
            {
                SetValue(BtnPlusIsCheckedProperty, value);
            }
        }

        public bool BtnMinusIsEnabled
        {
            get
            {
                return (bool)GetValue(BtnMinusIsEnabledProperty);
            }
            set
            {
                SetValue(BtnMinusIsEnabledProperty, value);
            }
        }

        public bool BtnMinusIsChecked
        {
            get
            {
                return (bool)GetValue(BtnMinusIsCheckedProperty);
            }
            set
            {
                SetValue(BtnMinusIsCheckedProperty, value);
            }
        }

        public bool ShowIncrementBlock
        {
            get
            {
                return (bool)GetValue(ShowIncrementBlockProperty);
            }
            set
            {
                SetValue(ShowIncrementBlockProperty, value);
            }
        }

        #endregion //CLR Wrappers

        private static void MinValidValueChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Reads the Binding behind ParamValue's CalculateTextBoxData.TextProperty and takes
            // the first MinMaxDoubleValidationRule among its ValidationRules. Changing Min on that
            // rule object changes what later validations of the text accept.
            MinMaxDoubleValidationRule validationRule = ((d as ControlParamRow).ParamValue.GetBindingExpression(Ui.Helpers.CalculateTextBoxData.TextProperty).ParentBinding.ValidationRules.OfType<MinMaxDoubleValidationRule>().FirstOrDefault());
            // If the binding has no such rule the new minimum is dropped silently; only the first
            // matching rule is updated when there are several.
            if (validationRule != null)
                validationRule.Min = (double)e.NewValue;
        }

        private static void MaxValidValueChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Mirrors the minimum callback: same lookup, but the new value goes into the rule's
            // Max.
            MinMaxDoubleValidationRule validationRule = ((d as ControlParamRow).ParamValue.GetBindingExpression(Ui.Helpers.CalculateTextBoxData.TextProperty).ParentBinding.ValidationRules.OfType<MinMaxDoubleValidationRule>().FirstOrDefault());
            if (validationRule != null)
                validationRule.Max = (double)e.NewValue;
        }

        private static void IncrementChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // NewValue is a boxed double, so the as-cast yields the number; a null would fall
            // through to 0 below and count as zero.
            double? increment = e.NewValue as double?;
            // An increment counts as zero when its absolute value is under 0.05. For example 0.04
            // and -0.04 give true, while 0.05 and 0.1 give false. NaN also gives false because any
            // comparison with NaN is false.
            bool incrementIsZero = (Math.Abs(increment ?? 0) < 0.05);

            // Writes a trace line to the console with the old and new increments and the computed
            // flag, then stores the flag in IncrementIsZero.
            Console.WriteLine("UpdateParamIncrement: d = {0}, e.OldValue = {1}, e.NewValue = {2}, r={3}", d.ToString(), e.OldValue.ToString(), e.NewValue.ToString(), incrementIsZero);
            (d as ControlParamRow).SetValue(IncrementIsZeroProperty, incrementIsZero);
        }

        public override string ToString()
        {
            // A null or empty Label yields "Parameter", so a row without a label still has a
            // readable name in lists or debug output.
            return string.IsNullOrEmpty(this.Label) ? "Parameter" : this.Label;
        }
    }
}
