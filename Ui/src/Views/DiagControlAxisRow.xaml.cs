/*
 * Defines a WPF user control that shows one machine axis as a row, with its labels, coordinate and
 * offset values, command buttons and indicator states, all exposed as dependency properties so
 * that a parent view can set or bind each value. The string properties carry names and
 * descriptions and default to an empty string. The double properties carry positions and offsets:
 * WCoord, MCoord and WorkOffset bind two-way by default, while G92Offset and ToolOffset bind
 * one-way unless a binding asks otherwise. Commands default to null, and the bool flags default to
 * false except ShowToolLengthCorrectionControls and BtnSoftLimitsIsVisible, which start true. The
 * constructor only loads the XAML part.
 */
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Controls;

namespace Ui.Views
{
    /// <summary>
    /// Interaktionslogik für DiagControlAxisRow.xaml
    /// </summary>
    public partial class DiagControlAxisRow : UserControl
    {
        #region Dependency Properties
        /// <summary>
        /// Each registration below follows the same pattern: the name string must equal the name of
        /// the CLR wrapper, because WPF bindings and XAML reach the value through GetValue/SetValue
        /// by that name and never call the wrapper. The default is string.Empty, so an unset name
        /// reads as an empty string and never as null.
        /// </summary>
        public static readonly DependencyProperty ZeroNameProperty
            = DependencyProperty.Register("ZeroName", typeof(string), typeof(DiagControlAxisRow),
                                          new FrameworkPropertyMetadata(string.Empty)
        );

        /// <summary>
        /// Like every wrapper in this class, this getter and setter only forward to
        /// GetValue/SetValue. Any logic added here would be skipped when a binding or style sets
        /// the value, so change handling belongs in metadata callbacks.
        /// </summary>
        public string ZeroName
        {
            // The cast cannot fail because the property was registered with typeof(string) and WPF
            // rejects values of any other type.
            get { return (string)GetValue(ZeroNameProperty); }
            set { SetValue(ZeroNameProperty, value); }
        }
        // --
        public static readonly DependencyProperty ZeroDescrProperty
            = DependencyProperty.Register("ZeroDescr", typeof(string), typeof(DiagControlAxisRow),
                                          new FrameworkPropertyMetadata(string.Empty)
        );

        /// <summary>
        /// Registered the same way as ZeroName, with an empty-string default.
        /// </summary>
        public string ZeroDescr
        {
            get { return (string)GetValue(ZeroDescrProperty); }
            set { SetValue(ZeroDescrProperty, value); }
        }
        // --
        public static readonly DependencyProperty HomeDescrProperty
            = DependencyProperty.Register("HomeDescr", typeof(string), typeof(DiagControlAxisRow),
                                          new FrameworkPropertyMetadata(string.Empty)
        );

        /// <summary>
        /// Registered the same way as ZeroName, with an empty-string default.
        /// </summary>
        public string HomeDescr
        {
            get { return (string)GetValue(HomeDescrProperty); }
            set { SetValue(HomeDescrProperty, value); }
        }
        // --
        public static readonly DependencyProperty WCoordProperty
            = DependencyProperty.Register("WCoord", typeof(double), typeof(DiagControlAxisRow),
                                          new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        /// <summary>
        /// Its metadata is BindsTwoWayByDefault, so a binding on WCoord without an explicit Mode is
        /// TwoWay and a value changed here is written back to the bound source. The default is
        /// given as 0.0 and not 0: an int default for a double property makes registration throw
        /// when the type is initialised.
        /// </summary>
        public double WCoord
        {
            // Unboxes the stored double. The 0.0 default guarantees that a double is always
            // present, even before anything has been set.
            get { return (double)GetValue(WCoordProperty); }
            set { SetValue(WCoordProperty, value); }
        }
        // --
        public static readonly DependencyProperty WCoordDescrProperty
            = DependencyProperty.Register("WCoordDescr", typeof(string), typeof(DiagControlAxisRow),
                                          new FrameworkPropertyMetadata(string.Empty)
        );

        /// <summary>
        /// Descriptive text paired with WCoord, with an empty-string default.
        /// </summary>
        public string WCoordDescr
        {
            get { return (string)GetValue(WCoordDescrProperty); }
            set { SetValue(WCoordDescrProperty, value); }
        }
        // --
        public static readonly DependencyProperty MCoordProperty
            = DependencyProperty.Register("MCoord", typeof(double), typeof(DiagControlAxisRow),
                                          new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        /// <summary>
        /// Registered like WCoord, with a 0.0 default and two-way binding by default, so edits flow
        /// back to the source without Mode=TwoWay.
        /// </summary>
        public double MCoord
        {
            get { return (double)GetValue(MCoordProperty); }
            set { SetValue(MCoordProperty, value); }
        }
        // --
        public static readonly DependencyProperty MCoordDescrProperty
            = DependencyProperty.Register("MCoordDescr", typeof(string), typeof(DiagControlAxisRow),
                                          new FrameworkPropertyMetadata(string.Empty)
        );

        /// <summary>
        /// Descriptive text paired with MCoord, with an empty-string default.
        /// </summary>
        public string MCoordDescr
        {
            get { return (string)GetValue(MCoordDescrProperty); }
            set { SetValue(MCoordDescrProperty, value); }
        }
        // --
        public static readonly DependencyProperty WorkOffsetProperty
            = DependencyProperty.Register("WorkOffset", typeof(double), typeof(DiagControlAxisRow),
                                          new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
        );

        /// <summary>
        /// Registered like WCoord, with a 0.0 default and two-way binding by default.
        /// </summary>
        public double WorkOffset
        {
            get { return (double)GetValue(WorkOffsetProperty); }
            set { SetValue(WorkOffsetProperty, value); }
        }
        // --
        public static readonly DependencyProperty WorkOffsetDescrProperty
            = DependencyProperty.Register("WorkOffsetDescr", typeof(string), typeof(DiagControlAxisRow),
                                          new FrameworkPropertyMetadata(string.Empty)
        );

        /// <summary>
        /// Descriptive text paired with WorkOffset, with an empty-string default.
        /// </summary>
        public string WorkOffsetDescr
        {
            get { return (string)GetValue(WorkOffsetDescrProperty); }
            set { SetValue(WorkOffsetDescrProperty, value); }
        }
        // --
        public static readonly DependencyProperty G92OffsetProperty
            = DependencyProperty.Register("G92Offset", typeof(double), typeof(DiagControlAxisRow),
                                          new FrameworkPropertyMetadata(0.0)
        );

        /// <summary>
        /// Unlike WCoord, MCoord and WorkOffset, this metadata has no BindsTwoWayByDefault flag. A
        /// plain binding is therefore OneWay, and a value set on the control does not reach the
        /// source unless the binding states Mode=TwoWay.
        /// </summary>
        public double G92Offset
        {
            get { return (double)GetValue(G92OffsetProperty); }
            set { SetValue(G92OffsetProperty, value); }
        }
        // --
        public static readonly DependencyProperty G92OffsetDescrProperty
            = DependencyProperty.Register("G92OffsetDescr", typeof(string), typeof(DiagControlAxisRow),
                                          new FrameworkPropertyMetadata(string.Empty)
        );

        /// <summary>
        /// Descriptive text paired with G92Offset, with an empty-string default.
        /// </summary>
        public string G92OffsetDescr
        {
            get { return (string)GetValue(G92OffsetDescrProperty); }
            set { SetValue(G92OffsetDescrProperty, value); }
        }
        // --
        public static readonly DependencyProperty ToolOffsetProperty
            = DependencyProperty.Register("ToolOffset", typeof(double), typeof(DiagControlAxisRow),
                                          new FrameworkPropertyMetadata(0.0)
        );

        /// <summary>
        /// Registered like G92Offset: the default is 0.0 and bindings are one-way unless they say
        /// otherwise.
        /// </summary>
        public double ToolOffset
        {
            get { return (double)GetValue(ToolOffsetProperty); }
            set { SetValue(ToolOffsetProperty, value); }
        }
        // --
        public static readonly DependencyProperty ToolOffsetDescrProperty
            = DependencyProperty.Register("ToolOffsetDescr", typeof(string), typeof(DiagControlAxisRow),
                                          new FrameworkPropertyMetadata(string.Empty)
        );

        /// <summary>
        /// Descriptive text paired with ToolOffset, with an empty-string default.
        /// </summary>
        public string ToolOffsetDescr
        {
            get { return (string)GetValue(ToolOffsetDescrProperty); }
            set { SetValue(ToolOffsetDescrProperty, value); }
        }
        // --
        public static readonly DependencyProperty ZeroAxisCommandProperty
            = DependencyProperty.Register("ZeroAxisCommand", typeof(ICommand), typeof(DiagControlAxisRow)
        );

        /// <summary>
        /// Registered without metadata, so the value stays null until it is set or bound. Code that
        /// invokes it directly must check for null before calling CanExecute or Execute.
        /// </summary>
        public ICommand ZeroAxisCommand
        {
            get { return (ICommand)GetValue(ZeroAxisCommandProperty); }
            set { SetValue(ZeroAxisCommandProperty, value); }
        }
        // --
        public static readonly DependencyProperty HomeCommandProperty
            = DependencyProperty.Register("HomeCommand", typeof(ICommand), typeof(DiagControlAxisRow)
        );

        /// <summary>
        /// Also registered without metadata, so it stays null until assigned, like ZeroAxisCommand.
        /// </summary>
        public ICommand HomeCommand
        {
            get { return (ICommand)GetValue(HomeCommandProperty); }
            set { SetValue(HomeCommandProperty, value); }
        }
        // --
        public static readonly DependencyProperty BtnZeroIsEnabledProperty
            = DependencyProperty.Register("BtnZeroIsEnabled", typeof(bool), typeof(DiagControlAxisRow)
        );

        /// <summary>
        /// A bool registered without metadata takes default(bool), so it reads false until a value
        /// is set or bound.
        /// </summary>
        public bool BtnZeroIsEnabled
        {
            // The unboxing cast is valid because WPF stores a boxed false as the default even when
            // no metadata is given.
            get { return (bool)GetValue(BtnZeroIsEnabledProperty); }
            set { SetValue(BtnZeroIsEnabledProperty, value); }
        }
        // --
        public static readonly DependencyProperty BtnZeroIsCheckedProperty
            = DependencyProperty.Register("BtnZeroIsChecked", typeof(bool), typeof(DiagControlAxisRow)
        );

        /// <summary>
        /// Defaults to false because no metadata is given; it is independent of BtnZeroIsEnabled
        /// and ZeroAxisCommand.
        /// </summary>
        public bool BtnZeroIsChecked
        {
            get { return (bool)GetValue(BtnZeroIsCheckedProperty); }
            set { SetValue(BtnZeroIsCheckedProperty, value); }
        }
        // --
        public static readonly DependencyProperty LedHomingStateProperty
            = DependencyProperty.Register("LedHomingState", typeof(bool), typeof(DiagControlAxisRow)
        );

        /// <summary>
        /// Defaults to false until it is set or bound.
        /// </summary>
        public bool LedHomingState
        {
            get { return (bool)GetValue(LedHomingStateProperty); }
            set { SetValue(LedHomingStateProperty, value); }
        }
        // --
        public static readonly DependencyProperty BtnHomeIsEnabledProperty
            = DependencyProperty.Register("BtnHomeIsEnabled", typeof(bool), typeof(DiagControlAxisRow)
        );

        /// <summary>
        /// Defaults to false, like BtnZeroIsEnabled, so it reads false until something sets it.
        /// </summary>
        public bool BtnHomeIsEnabled
        {
            get { return (bool)GetValue(BtnHomeIsEnabledProperty); }
            set { SetValue(BtnHomeIsEnabledProperty, value); }
        }
        // --
        public static readonly DependencyProperty BtnHomeIsCheckedProperty
            = DependencyProperty.Register("BtnHomeIsChecked", typeof(bool), typeof(DiagControlAxisRow)
        );

        /// <summary>
        /// Defaults to false because no metadata is given.
        /// </summary>
        public bool BtnHomeIsChecked
        {
            get { return (bool)GetValue(BtnHomeIsCheckedProperty); }
            set { SetValue(BtnHomeIsCheckedProperty, value); }
        }
        // --
        public static readonly DependencyProperty ShowToolLengthCorrectionControlsProperty
            = DependencyProperty.Register("ShowToolLengthCorrectionControls", typeof(bool), typeof(DiagControlAxisRow),
                                          new PropertyMetadata(true)
        );

        /// <summary>
        /// Uses plain PropertyMetadata with a default of true, so it reads true unless a consumer
        /// sets it to false.
        /// </summary>
        public bool ShowToolLengthCorrectionControls
        {
            get { return (bool)GetValue(ShowToolLengthCorrectionControlsProperty); }
            set { SetValue(ShowToolLengthCorrectionControlsProperty, value); }
        }
        // --
        public static readonly DependencyProperty LedCoordSystemRotatedProperty
            = DependencyProperty.Register("LedCoordSystemRotated", typeof(bool), typeof(DiagControlAxisRow),
                                          new PropertyMetadata(false)
        );

        /// <summary>
        /// Defaults to false through PropertyMetadata.
        /// </summary>
        public bool LedCoordSystemRotated
        {
            get { return (bool)GetValue(LedCoordSystemRotatedProperty); }
            set { SetValue(LedCoordSystemRotatedProperty, value); }
        }
        // --
        public static readonly DependencyProperty WCoordsReadOnlyProperty
            = DependencyProperty.Register("WCoordsReadOnly", typeof(bool), typeof(DiagControlAxisRow),
                                          new PropertyMetadata(false)
        );

        /// <summary>
        /// Defaults to false. This flag is separate from WCoord's two-way binding: it holds its own
        /// value only and does not change how the WCoord binding behaves.
        /// </summary>
        public bool WCoordsReadOnly
        {
            get { return (bool)GetValue(WCoordsReadOnlyProperty); }
            set { SetValue(WCoordsReadOnlyProperty, value); }
        }
        // --
        public static readonly DependencyProperty MCoordsReadOnlyProperty
            = DependencyProperty.Register("MCoordsReadOnly", typeof(bool), typeof(DiagControlAxisRow),
                                          new PropertyMetadata(false)
        );

        /// <summary>
        /// Defaults to false, like WCoordsReadOnly, and is independent of MCoord's binding mode.
        /// </summary>
        public bool MCoordsReadOnly
        {
            get { return (bool)GetValue(MCoordsReadOnlyProperty); }
            set { SetValue(MCoordsReadOnlyProperty, value); }
        }
        // --
        public static readonly DependencyProperty WorkOffsetReadOnlyProperty
            = DependencyProperty.Register("WorkOffsetReadOnly", typeof(bool), typeof(DiagControlAxisRow),
                                          new PropertyMetadata(false)
        );

        /// <summary>
        /// Defaults to false and is independent of WorkOffset's binding mode.
        /// </summary>
        public bool WorkOffsetReadOnly
        {
            get { return (bool)GetValue(WorkOffsetReadOnlyProperty); }
            set { SetValue(WorkOffsetReadOnlyProperty, value); }
        }
        // --
        public static readonly DependencyProperty BtnSoftLimitsCommandProperty
            = DependencyProperty.Register("BtnSoftLimitsCommand", typeof(ICommand), typeof(DiagControlAxisRow)
        );

        /// <summary>
        /// Registered without metadata, so it is null until assigned, like ZeroAxisCommand and
        /// HomeCommand.
        /// </summary>
        public ICommand BtnSoftLimitsCommand
        {
            get { return (ICommand)GetValue(BtnSoftLimitsCommandProperty); }
            set { SetValue(BtnSoftLimitsCommandProperty, value); }
        }
        // --
        public static readonly DependencyProperty BtnSoftLimitsIsCheckedProperty
            = DependencyProperty.Register("BtnSoftLimitsIsChecked", typeof(bool), typeof(DiagControlAxisRow)
        );

        /// <summary>
        /// Defaults to false because no metadata is given.
        /// </summary>
        public bool BtnSoftLimitsIsChecked
        {
            get { return (bool)GetValue(BtnSoftLimitsIsCheckedProperty); }
            set { SetValue(BtnSoftLimitsIsCheckedProperty, value); }
        }
        // --
        public static readonly DependencyProperty BtnSoftLimitsIsEnabledProperty
            = DependencyProperty.Register("BtnSoftLimitsIsEnabled", typeof(bool), typeof(DiagControlAxisRow)
        );

        /// <summary>
        /// Defaults to false because no metadata is given.
        /// </summary>
        public bool BtnSoftLimitsIsEnabled
        {
            get { return (bool)GetValue(BtnSoftLimitsIsEnabledProperty); }
            set { SetValue(BtnSoftLimitsIsEnabledProperty, value); }
        }
        // --
        public static readonly DependencyProperty BtnSoftLimitsIsVisibleProperty
            = DependencyProperty.Register("BtnSoftLimitsIsVisible", typeof(bool), typeof(DiagControlAxisRow),
                                          new FrameworkPropertyMetadata(true)
        );

        /// <summary>
        /// The type is bool and not Visibility, with a default of true, so it reads true unless set
        /// to false.
        /// </summary>
        public bool BtnSoftLimitsIsVisible
        {
            get { return (bool)GetValue(BtnSoftLimitsIsVisibleProperty); }
            set { SetValue(BtnSoftLimitsIsVisibleProperty, value); }
        }
        #endregion Dependency Properties
        /// <summary>
        /// InitializeComponent loads the XAML part and assigns its named elements, so any code that
        /// uses those elements must run after this call.
        /// </summary>
        public DiagControlAxisRow()
        {
            InitializeComponent();
        }
        #region Event Handlers

        private static void OnAxisRowDataContext_Changed(object sender, DependencyPropertyChangedEventArgs e)
        {
            DiagControlAxisRow thisControl = sender as DiagControlAxisRow;

            BindingOperations.GetBinding(thisControl.TbCoordAxis, TextBox.TextProperty);
            BindingOperations.GetBinding(thisControl.TbMCoordAxis, TextBox.TextProperty);
            BindingOperations.GetBinding(thisControl.TbWorkOffsetAxis, TextBox.TextProperty);
            BindingOperations.GetBinding(thisControl.TbG92OffsetAxis, TextBox.TextProperty);
            BindingOperations.GetBinding(thisControl.TbToolOffsetAxis, TextBox.TextProperty);
        }

        #endregion Event Handlers
    }
}
