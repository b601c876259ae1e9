/*
 * Declares the bindable surface of a WPF control for one machine axis: a zero button, soft-limit,
 * homing and forced-reference toggles with their indicator flags, axis naming, and working and
 * machine coordinate values with display switches. Each static field registers one dependency
 * property, and a CLR wrapper of the same name forwards to GetValue or SetValue. No state is kept
 * outside the dependency property system. There is no change callback or coercion, so the host's
 * bindings drive everything the control shows.
 */
using System.Windows;
using System.Windows.Input;
using Ui.Helpers;

namespace Ui.Views
{
    public partial class WorkflowAxisControl
    {
        /// <summary>
        /// Each registration name string must equal its wrapper's name, because bindings and markup
        /// resolve the property by this string and not through the C# property. With no metadata an
        /// ICommand property defaults to null, so the button has no command until a host binds one.
        /// </summary>
        public static readonly DependencyProperty BtnZeroCommandProperty = DependencyProperty.Register(
             "BtnZeroCommand", typeof(ICommand), typeof(WorkflowAxisControl));

        /// <summary>
        /// A bool registered without metadata defaults to false, which is why the unboxing cast in
        /// its wrapper never meets null.
        /// </summary>
        public static readonly DependencyProperty BtnZeroStateProperty = DependencyProperty.Register(
             "BtnZeroState", typeof(bool), typeof(WorkflowAxisControl));

        public static readonly DependencyProperty BtnZeroIsEnabledProperty = DependencyProperty.Register(
             "BtnZeroIsEnabled", typeof(bool), typeof(WorkflowAxisControl));

        /// <summary>
        /// The string.Empty default means the getter returns "" rather than null until something is
        /// set. A binding whose source is null still stores null here.
        /// </summary>
        public static readonly DependencyProperty BtnZeroDescProperty = DependencyProperty.Register(
             "BtnZeroDesc", typeof(string), typeof(WorkflowAxisControl), new FrameworkPropertyMetadata(string.Empty));

        public static readonly DependencyProperty BtnZeroLabelProperty = DependencyProperty.Register(
             "BtnZeroLabel", typeof(string), typeof(WorkflowAxisControl), new FrameworkPropertyMetadata(string.Empty));

        /// <summary>
        /// This defaults to true, so the zero button's visibility flag starts on and a host only
        /// sets it to hide the button.
        /// </summary>
        public static readonly DependencyProperty BtnZeroIsVisibleProperty = DependencyProperty.Register(
             "BtnZeroIsVisible", typeof(bool), typeof(WorkflowAxisControl),
             new FrameworkPropertyMetadata(true));

        public static readonly DependencyProperty AxisNameProperty = DependencyProperty.Register(
            "AxisName", typeof(string), typeof(WorkflowAxisControl), new FrameworkPropertyMetadata(string.Empty));

        public static readonly DependencyProperty ShowAxisLabelProperty = DependencyProperty.Register(
            "ShowAxisLabel", typeof(bool), typeof(WorkflowAxisControl));

        public static readonly DependencyProperty TbWorkCoordsDescProperty = DependencyProperty.Register(
            "TbWorkCoordsDesc", typeof(string), typeof(WorkflowAxisControl), new FrameworkPropertyMetadata(string.Empty));

        public static readonly DependencyProperty TbMachineCoordsDescProperty = DependencyProperty.Register(
            "TbMachineCoordsDesc", typeof(string), typeof(WorkflowAxisControl), new FrameworkPropertyMetadata(string.Empty));

        /// <summary>
        /// BindsTwoWayByDefault makes a binding that omits Mode push edits back to its source. For
        /// example, WorkingCoord="{Binding X}" writes a changed value into X. The default 0.0 must
        /// stay a double literal, because a default whose type does not match the registered type
        /// makes Register throw.
        /// </summary>
        public static readonly DependencyProperty WorkingCoordProperty = DependencyProperty.Register(
            "WorkingCoord", typeof(double), typeof(WorkflowAxisControl), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Uses the same two-way default as WorkingCoord, so a host binding to a read-only source
        /// property must set Mode=OneWay explicitly.
        /// </summary>
        public static readonly DependencyProperty MachineCoordProperty = DependencyProperty.Register(
            "MachineCoord", typeof(double), typeof(WorkflowAxisControl), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty AxisIsZProperty = DependencyProperty.Register(
            "AxisIsZ", typeof(bool), typeof(WorkflowAxisControl));

        /// <summary>
        /// This flag and ShowMachineCoordsOnly are independent bools with no coercion between them.
        /// Nothing here stops both from being true at once.
        /// </summary>
        public static readonly DependencyProperty ShowWorkingCoordsOnlyProperty = DependencyProperty.Register(
            "ShowWorkingCoordsOnly", typeof(bool), typeof(WorkflowAxisControl));

        public static readonly DependencyProperty ShowMachineCoordsOnlyProperty = DependencyProperty.Register(
           "ShowMachineCoordsOnly", typeof(bool), typeof(WorkflowAxisControl));

        /// <summary>
        /// This plain bool holds the read-only state of the coordinate text boxes. It defaults to
        /// false, so the boxes are editable unless a host sets it.
        /// </summary>
        public static readonly DependencyProperty TbCoordsReadOnlyProperty = DependencyProperty.Register(
            "TbCoordsReadOnly", typeof(bool), typeof(WorkflowAxisControl));

        /// <summary>
        /// The registration string and the wrapper below share this exact spelling, and bindings
        /// resolve by it. Renaming one without the other breaks those bindings.
        /// </summary>
        public static readonly DependencyProperty TbCoordIsVisibileProperty = DependencyProperty.Register(
            "TbCoordIsVisibile", typeof(bool), typeof(WorkflowAxisControl),
            new FrameworkPropertyMetadata(true));

        public static readonly DependencyProperty BtnSoftLimitsCommandProperty = DependencyProperty.Register(
             "BtnSoftLimitsCommand", typeof(ICommand), typeof(WorkflowAxisControl));

        /// <summary>
        /// Properties without BindsTwoWayByDefault bind OneWay by default, so a host that needs the
        /// checked state written back must bind with Mode=TwoWay.
        /// </summary>
        public static readonly DependencyProperty BtnSoftLimitsIsCheckedProperty = DependencyProperty.Register(
             "BtnSoftLimitsIsChecked", typeof(bool), typeof(WorkflowAxisControl));

        public static readonly DependencyProperty BtnSoftLimitsIsEnabledProperty = DependencyProperty.Register(
             "BtnSoftLimitsIsEnabled", typeof(bool), typeof(WorkflowAxisControl));

        public static readonly DependencyProperty BtnSoftLimitsIsVisibleProperty = DependencyProperty.Register(
             "BtnSoftLimitsIsVisible", typeof(bool), typeof(WorkflowAxisControl),
             new FrameworkPropertyMetadata(true));

        public static readonly DependencyProperty BtnSoftLimitsDescriptionProperty = DependencyProperty.Register(
             "BtnSoftLimitsDescription", typeof(string), typeof(WorkflowAxisControl), new FrameworkPropertyMetadata(string.Empty));

        /// <summary>
        /// This indicator flag is separate from BtnHomingIsChecked. Nothing here keeps the two in
        /// step, so the host sets each one.
        /// </summary>
        public static readonly DependencyProperty LedHomingIsActiveProperty = DependencyProperty.Register(
             "LedHomingIsActive", typeof(bool), typeof(WorkflowAxisControl));

        public static readonly DependencyProperty BtnHomingCommandProperty = DependencyProperty.Register(
             "BtnHomingCommand", typeof(ICommand), typeof(WorkflowAxisControl));

        public static readonly DependencyProperty BtnHomingIsCheckedProperty = DependencyProperty.Register(
             "BtnHomingIsChecked", typeof(bool), typeof(WorkflowAxisControl));

        public static readonly DependencyProperty BtnHomingIsEnabledProperty = DependencyProperty.Register(
             "BtnHomingIsEnabled", typeof(bool), typeof(WorkflowAxisControl));

        public static readonly DependencyProperty BtnHomingDescProperty = DependencyProperty.Register(
             "BtnHomingDesc", typeof(string), typeof(WorkflowAxisControl), new FrameworkPropertyMetadata(string.Empty));

        public static readonly DependencyProperty BtnHomingIsVisibleProperty = DependencyProperty.Register(
             "BtnHomingIsVisible", typeof(bool), typeof(WorkflowAxisControl),
             new FrameworkPropertyMetadata(true));

        /// <summary>
        /// This flag and BtnRefForcedIsChecked are independent values set by the host, in the same
        /// way as the homing pair.
        /// </summary>
        public static readonly DependencyProperty LedRefForcedIsActiveProperty = DependencyProperty.Register(
             "LedRefForcedIsActive", typeof(bool), typeof(WorkflowAxisControl));

        public static readonly DependencyProperty BtnRefForcedCommandProperty = DependencyProperty.Register(
             "BtnRefForcedCommand", typeof(ICommand), typeof(WorkflowAxisControl));

        public static readonly DependencyProperty BtnRefForcedIsCheckedProperty = DependencyProperty.Register(
             "BtnRefForcedIsChecked", typeof(bool), typeof(WorkflowAxisControl));

        public static readonly DependencyProperty BtnRefForcedIsEnabledProperty = DependencyProperty.Register(
             "BtnRefForcedIsEnabled", typeof(bool), typeof(WorkflowAxisControl));

        public static readonly DependencyProperty BtnRefForcedDescProperty = DependencyProperty.Register(
             "BtnRefForcedDesc", typeof(string), typeof(WorkflowAxisControl), new FrameworkPropertyMetadata(string.Empty));

        /// <summary>
        /// Registered without metadata, this defaults to false. The zero, soft-limit and homing
        /// visibility flags instead default to true, so a host gets this button's visible state
        /// only by setting it.
        /// </summary>
        public static readonly DependencyProperty BtnRefForcedIsVisibleProperty = DependencyProperty.Register(
             "BtnRefForcedIsVisible", typeof(bool), typeof(WorkflowAxisControl));

        /// <summary>
        /// This defaults to false like every bool registered without metadata.
        /// </summary>
        public static readonly DependencyProperty RowVisibilityProperty = DependencyProperty.Register(
             "RowVisibility", typeof(bool), typeof(WorkflowAxisControl));

        /// <summary>
        /// The explicit false here gives the same value as leaving out the metadata.
        /// </summary>
        public static readonly DependencyProperty RotationDependentProperty = DependencyProperty.Register(
             "RotationDependent", typeof(bool), typeof(WorkflowAxisControl), new FrameworkPropertyMetadata(false));        

        /// <summary>
        /// Every binding in the view names this control through ElementName, so the control never
        /// sets its own DataContext and a host can still bind these properties to its view model;
        /// only the Z correction box reads the host's view model (ZAxisCorrectionValue) itself.
        /// </summary>
        public WorkflowAxisControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// WPF bindings, styles and markup call SetValue directly and skip this wrapper. Any logic
        /// added to a getter or setter would therefore not run on binding updates. Reactions to
        /// changes belong in a PropertyChangedCallback passed in the registration metadata.
        /// </summary>
        public ICommand BtnZeroCommand
        {
            get { return (ICommand)GetValue(BtnZeroCommandProperty); }
            set { SetValue(BtnZeroCommandProperty, value); }
        }

        public bool BtnZeroState
        {
            get { return (bool)GetValue(BtnZeroStateProperty); }
            set { SetValue(BtnZeroStateProperty, value); }
        }

        public bool BtnZeroIsEnabled
        {
            get { return (bool)GetValue(BtnZeroIsEnabledProperty); }
            set { SetValue(BtnZeroIsEnabledProperty, value); }
        }

        public string BtnZeroDesc
        {
            get { return (string)GetValue(BtnZeroDescProperty); }
            set { SetValue(BtnZeroDescProperty, value); }
        }

        public string BtnZeroLabel
        {
            get { return (string)GetValue(BtnZeroLabelProperty); }
            set { SetValue(BtnZeroLabelProperty, value); }
        }

        public bool BtnZeroIsVisible
        {
            get { return (bool)GetValue(BtnZeroIsVisibleProperty); }
            set { SetValue(BtnZeroIsVisibleProperty, value); }
        }

        public string AxisName
        {
            get { return (string)GetValue(AxisNameProperty); }
            set { SetValue(AxisNameProperty, value); }
        }

        public bool ShowAxisLabel
        {
            get { return (bool)GetValue(ShowAxisLabelProperty); }
            set { SetValue(ShowAxisLabelProperty, value); }
        }

        public string TbWorkCoordsDesc
        {
            get { return (string)GetValue(TbWorkCoordsDescProperty); }
            set { SetValue(TbWorkCoordsDescProperty, value); }
        }

        public string TbMachineCoordsDesc
        {
            get { return (string)GetValue(TbMachineCoordsDescProperty); }
            set { SetValue(TbMachineCoordsDescProperty, value); }
        }

        /// <summary>
        /// The getter unboxes the stored double. It returns the 0.0 registration default until a
        /// value or binding supplies another.
        /// </summary>
        public double WorkingCoord
        {
            get
            {
                return (double)GetValue(WorkingCoordProperty);
            }
            set
            {
                    // Because of the two-way default, a SetValue here that comes from the
                    // control's own edits also reaches the bound source.
                    SetValue(WorkingCoordProperty, value);
            }
        }

        public double MachineCoord
        {
            get
            {
                return (double)GetValue(MachineCoordProperty); 
            }
            set
            {
                    SetValue(MachineCoordProperty, value);
            }
        }

        public bool AxisIsZ
        {
            get { return (bool)GetValue(AxisIsZProperty); }
            set { SetValue(AxisIsZProperty, value); }
        }

        public bool ShowWorkingCoordsOnly
        {
            get { return (bool)GetValue(ShowWorkingCoordsOnlyProperty); }
            set { SetValue(ShowWorkingCoordsOnlyProperty, value); }
        }

        public bool ShowMachineCoordsOnly
        {
            get { return (bool)GetValue(ShowMachineCoordsOnlyProperty); }
            set { SetValue(ShowMachineCoordsOnlyProperty, value); }
        }

        public bool TbCoordsReadOnly
        {
            get { return (bool)GetValue(TbCoordsReadOnlyProperty); }
            set { SetValue(TbCoordsReadOnlyProperty, value); }
        }

        /// <summary>
        /// The wrapper name must keep the same spelling as the registration string above.
        /// </summary>
        public bool TbCoordIsVisibile
        {
            get { return (bool)GetValue(TbCoordIsVisibileProperty); }
            set { SetValue(TbCoordIsVisibileProperty, value); }
        }

        public ICommand BtnSoftLimitsCommand
        {
            get { return (ICommand)GetValue(BtnSoftLimitsCommandProperty); }
            set { SetValue(BtnSoftLimitsCommandProperty, value); }
        }

        /// <summary>
        /// The checked state only reaches a host's view model through an explicit TwoWay binding,
        /// because this property has no two-way default.
        /// </summary>
        public bool BtnSoftLimitsIsChecked
        {
            get { return (bool)GetValue(BtnSoftLimitsIsCheckedProperty); }
            set { SetValue(BtnSoftLimitsIsCheckedProperty, value); }
        }
        public bool BtnSoftLimitsIsEnabled
        {
            get { return (bool)GetValue(BtnSoftLimitsIsEnabledProperty); }
            set { SetValue(BtnSoftLimitsIsEnabledProperty, value); }
        }
        public bool BtnSoftLimitsIsVisible
        {
            get { return (bool)GetValue(BtnSoftLimitsIsVisibleProperty); }
            set { SetValue(BtnSoftLimitsIsVisibleProperty, value); }
        }
        public string BtnSoftLimitsDescription
        {
            get { return (string)GetValue(BtnSoftLimitsDescriptionProperty); }
            set { SetValue(BtnSoftLimitsDescriptionProperty, value); }
        }

        /// <summary>
        /// The control only reads this flag for display, and it changes only when the host updates
        /// its source.
        /// </summary>
        public bool LedHomingIsActive
        {
            get { return (bool)GetValue(LedHomingIsActiveProperty); }
            set { SetValue(LedHomingIsActiveProperty, value); }
        }

        public ICommand BtnHomingCommand
        {
            get { return (ICommand)GetValue(BtnHomingCommandProperty); }
            set { SetValue(BtnHomingCommandProperty, value); }
        }

        /// <summary>
        /// As with the soft-limit toggle, the checked state flows back to a source only through a
        /// binding that sets Mode=TwoWay.
        /// </summary>
        public bool BtnHomingIsChecked
        {
            get { return (bool)GetValue(BtnHomingIsCheckedProperty); }
            set { SetValue(BtnHomingIsCheckedProperty, value); }
        }

        public bool BtnHomingIsEnabled
        {
            get { return (bool)GetValue(BtnHomingIsEnabledProperty); }
            set { SetValue(BtnHomingIsEnabledProperty, value); }
        }

        public string BtnHomingDesc
        {
            get { return (string)GetValue(BtnHomingDescProperty); }
            set { SetValue(BtnHomingDescProperty, value); }
        }

        public bool BtnHomingIsVisible
        {
            get { return (bool)GetValue(BtnHomingIsVisibleProperty); }
            set { SetValue(BtnHomingIsVisibleProperty, value); }
        }

        public bool LedRefForcedIsActive
        {
            get { return (bool)GetValue(LedRefForcedIsActiveProperty); }
            set { SetValue(LedRefForcedIsActiveProperty, value); }
        }

        public ICommand BtnRefForcedCommand
        {
            get { return (ICommand)GetValue(BtnRefForcedCommandProperty); }
            set { SetValue(BtnRefForcedCommandProperty, value); }
        }

        public bool BtnRefForcedIsChecked
        {
            get { return (bool)GetValue(BtnRefForcedIsCheckedProperty); }
            set { SetValue(BtnRefForcedIsCheckedProperty, value); }
        }

        public bool BtnRefForcedIsEnabled
        {
            get { return (bool)GetValue(BtnRefForcedIsEnabledProperty); }
            set { SetValue(BtnRefForcedIsEnabledProperty, value); }
        }

        public string BtnRefForcedDesc
        {
            get { return (string)GetValue(BtnRefForcedDescProperty); }
            set { SetValue(BtnRefForcedDescProperty, value); }
        }

        /// <summary>
        /// Its default is false, not true, because its registration passes no metadata.
        /// </summary>
        public bool BtnRefForcedIsVisible
        {
            get { return (bool)GetValue(BtnRefForcedIsVisibleProperty); }
            set { SetValue(BtnRefForcedIsVisibleProperty, value); }
        }

        /// <summary>
        /// The property holds only a bool and applies no conversion. Any mapping to a layout
        /// Visibility value must happen wherever it is bound.
        /// </summary>
        public bool RowVisibility
        {
            get { return (bool)GetValue(RowVisibilityProperty); }
            set { SetValue(RowVisibilityProperty, value); }
        }

        /// <summary>
        /// The control reads this flag only through bindings, and its default stays false unless a
        /// host sets it.
        /// </summary>
        public bool RotationDependent
        {
            get { return (bool)GetValue(RotationDependentProperty); }
            set { SetValue(RotationDependentProperty, value); }
        }        
    }
}
