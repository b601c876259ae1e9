/*
 * Holds a set of display and layout preferences as bindable properties: main window style and
 * state, theme name, tab placement, path colors, visualization quality, which axes appear on the
 * work tab, and per-axis forced-homing permission. Every setter goes through MvvmLight's
 * ObservableObject.Set, which stores the value and raises PropertyChanged only when the new value
 * differs from the stored one. Each setter ORs Set's boolean result into Dirty, so Dirty records
 * that at least one property has changed since it was last cleared. DeepClone produces a separate
 * instance through a constructor that takes an existing one.
 */
namespace Ui.XmlConfiguration.Client
{
    using System.Windows;
    using System.Windows.Media;
    using Common.Cloneable;
    using GalaSoft.MvvmLight;
    using Ui.Enumerations;
    using static VisualizationControl.VisualizationUserControl;

    public partial class VisualSettings : ObservableObject, IDeepCloneable<VisualSettings>
    {
        /// <summary>
        /// The field initializers are the defaults a newly constructed instance carries. Bool
        /// fields without an initializer start at the type default, false.
        /// </summary>
        private WindowStyle mainWindowStyle = WindowStyle.SingleBorderWindow;

        /// <summary>
        /// These two use WPF's own WindowStyle and WindowState enums, so their values line up
        /// directly with the properties of the same name on a Window.
        /// </summary>
        private WindowState mainWindowState = WindowState.Maximized;

        private bool forcedRetainedMode;
        private bool itemSelectionEnabled = true;

        /// <summary>
        /// The theme is kept as a bare name string. Nothing in this class checks it against the
        /// themes that exist.
        /// </summary>
        private string currentTheme = "GreenTheme";
        private bool disableVisual;
        private TabStripPlacement tabPosition = TabStripPlacement.Bottom;
        private bool followPath = true;
        private bool showGrid = true;
        private bool showCrosshair = true;
        private bool showDimensions;
        private bool setSurfaceMode;
        /// <summary>
        /// Color is a struct, so each of these fields holds its own channel values rather than a
        /// reference to a shared object.
        /// </summary>
        private Color softLimitsColor = Colors.Yellow;
        private Color spindleColor = Colors.MediumVioletRed;
        private Color rapidColor = Colors.Red;
        private Color feedColor = Colors.Green;
        private Color backgroundColor = Colors.Black;
        private Color startPointColor = Colors.Blue;
        /// <summary>
        /// Quality starts at Low unless a caller sets it otherwise.
        /// </summary>
        private VisualizationQuality visualizationQuality = VisualizationQuality.Low;
        private bool showStartPoint;
        private bool showModalState;
        private bool showDemultiplexedInputs;
        private bool showDemultiplexedOutputs;
        /// <summary>
        /// All nine work-tab axis flags start true, so every axis is shown until a setting turns it
        /// off.
        /// </summary>
        private bool showAxisXonWorkTab = true;
        private bool showAxisYonWorkTab = true;
        private bool showAxisZonWorkTab = true;
        private bool showAxisAonWorkTab = true;
        private bool showAxisBonWorkTab = true;
        private bool showAxisConWorkTab = true;
        private bool showAxisUonWorkTab = true;
        private bool showAxisVonWorkTab = true;
        private bool showAxisWonWorkTab = true;

        /// <summary>
        /// The nine forced-homing flags are set to false explicitly, which matches the bool
        /// default. Forced homing is therefore off for every axis until it is enabled.
        /// </summary>
        private bool allowForcedHomingAxisA = false;
        private bool allowForcedHomingAxisB = false;
        private bool allowForcedHomingAxisC = false;
        private bool allowForcedHomingAxisX = false;
        private bool allowForcedHomingAxisY = false;
        private bool allowForcedHomingAxisZ = false;
        private bool allowForcedHomingAxisU = false;
        private bool allowForcedHomingAxisV = false;
        private bool allowForcedHomingAxisW = false;

        /// <summary>
        /// The window starts in the non-vertical layout, the bool default.
        /// </summary>
        private bool isVerticalWindow;

        /// <summary>
        /// Rebuilds a Color from its alpha, red, green and blue bytes through Color.FromArgb,
        /// giving a new value with the same four 8-bit channels. For example, Colors.Yellow (A 255,
        /// R 255, G 255, B 0) comes back with exactly those bytes.
        /// </summary>
        private static Color CloneMediaColor(Color original)
        {
            return Color.FromArgb(original.A, original.R, original.G, original.B);
        }

        /// <summary>
        /// Satisfies IDeepCloneable by passing this instance to a VisualSettings constructor that
        /// takes one. The result is a separate object, so setting properties on it raises
        /// PropertyChanged and sets Dirty on the copy, not on this instance.
        /// </summary>
        public VisualSettings DeepClone()
        {
            return new VisualSettings(this);
        }

        /// <summary>
        /// The setters can only turn this on; none of them ever resets it. Trace: ShowGrid starts
        /// true. Assigning true makes Set return false, so Dirty is unchanged. Assigning false
        /// returns true, so Dirty becomes true. Assigning true again leaves Dirty true even though
        /// the original value is back. Its setter is internal, so only code in this assembly can
        /// clear it. As an auto-property, it raises no PropertyChanged when it changes.
        /// </summary>
        public bool Dirty { get; internal set; }

        public WindowStyle MainWindowStyle
        {
            get
            {
                return this.mainWindowStyle;
            }

            set
            {
                // Set returns false when the new value equals the stored one. Assigning the style
                // the window already has therefore raises no event and leaves Dirty as it was.
                this.Dirty |= this.Set(() => this.MainWindowStyle, ref this.mainWindowStyle, value);
            }
        }

        public WindowState MainWindowState
        {
            get
            {
                return this.mainWindowState;
            }

            set
            {
                // Because the OR only adds, a later assignment that changes nothing cannot clear a
                // Dirty flag that an earlier change set.
                this.Dirty |= this.Set(() => this.MainWindowState, ref this.mainWindowState, value);
            }
        }

        public bool ForcedRetainedMode
        {
            get
            {
                return this.forcedRetainedMode;
            }

            set
            {
                // The expression form of Set takes the property name from the lambda, so the
                // PropertyChanged name follows the property if it is renamed. Like the others,
                // it ORs Set's return value into Dirty.
                this.Dirty |= this.Set(() => this.ForcedRetainedMode, ref this.forcedRetainedMode, value);
            }
        }

        public bool ItemSelectionEnabled
        {
            get
            {
                return this.itemSelectionEnabled;
            }

            set
            {
                // Item selection is the one interaction flag here that starts enabled.
                // ForcedRetainedMode starts off.
                this.Dirty |= this.Set(() => this.ItemSelectionEnabled, ref this.itemSelectionEnabled, value);
            }
        }

        public string CurrentTheme
        {
            get
            {
                return this.currentTheme;
            }

            set
            {
                // Set compares strings with the default comparer, which is ordinal and
                // case-sensitive. "greentheme" therefore counts as a change from "GreenTheme" and
                // marks Dirty. null and a non-null name also compare as different.
                this.Dirty |= this.Set(() => this.CurrentTheme, ref this.currentTheme, value);
            }
        }

        public bool DisableVisual
        {
            get
            {
                return this.disableVisual;
            }

            set
            {
                // The getter returns the field directly. No property in this class is derived from
                // another, so turning the visual off changes no other setting.
                this.Dirty |= this.Set(() => this.DisableVisual, ref this.disableVisual, value);
            }
        }

        public TabStripPlacement TabPosition
        {
            get
            {
                return this.tabPosition;
            }

            set
            {
                // The tab strip starts at the bottom. The value is stored as given, with no check
                // against the enum's named members.
                this.Dirty |= this.Set(() => this.TabPosition, ref this.tabPosition, value);
            }
        }

        public bool FollowPath
        {
            get
            {
                return this.followPath;
            }

            set
            {
                // FollowPath starts true. Like the other flags, it notifies under its own property
                // name only.
                this.Dirty |= this.Set(() => this.FollowPath, ref this.followPath, value);
            }
        }

        public bool ShowGrid
        {
            get
            {
                return this.showGrid;
            }

            set
            {
                // The grid and crosshair both start visible. Dimensions and surface mode start
                // off.
                this.Dirty |= this.Set(() => this.ShowGrid, ref this.showGrid, value);
            }
        }

        public bool ShowCrosshair
        {
            get
            {
                return this.showCrosshair;
            }

            set
            {
                this.Dirty |= this.Set(() => this.ShowCrosshair, ref this.showCrosshair, value);
            }
        }

        public bool ShowDimensions
        {
            get
            {
                return this.showDimensions;
            }

            set
            {
                this.Dirty |= this.Set(() => this.ShowDimensions, ref this.showDimensions, value);
            }
        }

        public bool SetSurfaceMode
        {
            get
            {
                return this.setSurfaceMode;
            }

            set
            {
                this.Dirty |= this.Set(() => this.SetSurfaceMode, ref this.setSurfaceMode, value);
            }
        }

        public Color SoftLimitsColor
        {
            get
            {
                return this.softLimitsColor;
            }

            set
            {
                // Set compares Color values with the default equality comparer, which uses the
                // struct's value equality. Assigning a Color built from the same ARGB bytes as the
                // stored one counts as no change.
                this.Dirty |= this.Set(() => this.SoftLimitsColor, ref this.softLimitsColor, value);
            }
        }

        public Color SpindleColor
        {
            get
            {
                return this.spindleColor;
            }

            set
            {
                this.Dirty |= this.Set(() => this.SpindleColor, ref this.spindleColor, value);
            }
        }

        public Color RapidColor
        {
            get
            {
                return this.rapidColor;
            }

            set
            {
                this.Dirty |= this.Set(() => this.RapidColor, ref this.rapidColor, value);
            }
        }

        public Color FeedColor
        {
            get
            {
                return this.feedColor;
            }

            set
            {
                this.Dirty |= this.Set(() => this.FeedColor, ref this.feedColor, value);
            }
        }

        public Color BackgroundColor
        {
            get
            {
                return this.backgroundColor;
            }

            set
            {
                // The background defaults to black. It is stored and compared like the path colors
                // and is not tied to them in any way.
                this.Dirty |= this.Set(() => this.BackgroundColor, ref this.backgroundColor, value);
            }
        }

        public Color StartPointColor
        {
            get
            {
                return this.startPointColor;
            }

            set
            {
                this.Dirty |= this.Set(() => this.StartPointColor, ref this.startPointColor, value);
            }
        }

        public VisualizationQuality VisualizationQuality
        {
            get
            {
                return this.visualizationQuality;
            }

            set
            {
                // Only a change of enum value raises PropertyChanged here. Assigning Low while the
                // quality is already Low does nothing.
                this.Dirty |= this.Set(() => this.VisualizationQuality, ref this.visualizationQuality, value);
            }
        }

        public bool ShowStartPoint
        {
            get
            {
                return this.showStartPoint;
            }

            set
            {
                // Showing the start point and its color are separate settings. Changing
                // StartPointColor does not make the point visible.
                this.Dirty |= this.Set(() => this.ShowStartPoint, ref this.showStartPoint, value);
            }
        }

        public bool ShowModalState
        {
            get
            {
                return this.showModalState;
            }

            set
            {
                this.Dirty |= this.Set(() => this.ShowModalState, ref this.showModalState, value);
            }
        }

        public bool ShowDemultiplexedInputs
        {
            get
            {
                return this.showDemultiplexedInputs;
            }

            set
            {
                // The inputs and outputs flags are independent fields, so a view can show one list
                // without the other.
                this.Dirty |= this.Set(() => this.ShowDemultiplexedInputs, ref this.showDemultiplexedInputs, value);
            }
        }

        public bool ShowDemultiplexedOutputs
        {
            get
            {
                return this.showDemultiplexedOutputs;
            }

            set
            {
                this.Dirty |= this.Set(() => this.ShowDemultiplexedOutputs, ref this.showDemultiplexedOutputs, value);
            }
        }

        public bool ShowAxisXonWorkTab
        {
            get
            {
                return this.showAxisXonWorkTab;
            }

            set
            {
                // PropertyChanged carries this property's own name, so a binding to one axis flag
                // is not refreshed when another axis flag changes.
                this.Dirty |= this.Set(() => this.ShowAxisXonWorkTab, ref this.showAxisXonWorkTab, value);
            }
        }

        public bool ShowAxisYonWorkTab
        {
            get
            {
                return this.showAxisYonWorkTab;
            }

            set
            {
                this.Dirty |= this.Set(() => this.ShowAxisYonWorkTab, ref this.showAxisYonWorkTab, value);
            }
        }

        public bool ShowAxisZonWorkTab
        {
            get
            {
                return this.showAxisZonWorkTab;
            }

            set
            {
                this.Dirty |= this.Set(() => this.ShowAxisZonWorkTab, ref this.showAxisZonWorkTab, value);
            }
        }

        public bool ShowAxisAonWorkTab
        {
            get
            {
                return this.showAxisAonWorkTab;
            }

            set
            {
                this.Dirty |= this.Set(() => this.ShowAxisAonWorkTab, ref this.showAxisAonWorkTab, value);
            }
        }

        public bool ShowAxisBonWorkTab
        {
            get
            {
                return this.showAxisBonWorkTab;
            }

            set
            {
                this.Dirty |= this.Set(() => this.ShowAxisBonWorkTab, ref this.showAxisBonWorkTab, value);
            }
        }

        public bool ShowAxisConWorkTab
        {
            get
            {
                return this.showAxisConWorkTab;
            }

            set
            {
                // C, U, V and W start visible like X, Y and Z. Whether an axis exists on the
                // machine plays no part in this value.
                this.Dirty |= this.Set(() => this.ShowAxisConWorkTab, ref this.showAxisConWorkTab, value);
            }
        }

        public bool ShowAxisUonWorkTab
        {
            get
            {
                return this.showAxisUonWorkTab;
            }

            set
            {
                this.Dirty |= this.Set(() => this.ShowAxisUonWorkTab, ref this.showAxisUonWorkTab, value);
            }
        }

        public bool ShowAxisVonWorkTab
        {
            get
            {
                return this.showAxisVonWorkTab;
            }

            set
            {
                this.Dirty |= this.Set(() => this.ShowAxisVonWorkTab, ref this.showAxisVonWorkTab, value);
            }
        }

        public bool ShowAxisWonWorkTab
        {
            get
            {
                return this.showAxisWonWorkTab;
            }

            set
            {
                this.Dirty |= this.Set(() => this.ShowAxisWonWorkTab, ref this.showAxisWonWorkTab, value);
            }
        }

        public bool AllowForcedHomingAxisA
        {
            get
            {
                return this.allowForcedHomingAxisA;
            }

            set
            {
                // The forced-homing properties are declared A, B, C before X, Y, Z, unlike the
                // work-tab flags. Order has no effect, since each one notifies under its own name
                // and feeds the same Dirty flag.
                this.Dirty |= this.Set(() => this.AllowForcedHomingAxisA, ref this.allowForcedHomingAxisA, value);
            }
        }

        public bool AllowForcedHomingAxisB
        {
            get
            {
                return this.allowForcedHomingAxisB;
            }

            set
            {
                this.Dirty |= this.Set(() => this.AllowForcedHomingAxisB, ref this.allowForcedHomingAxisB, value);
            }
        }

        public bool AllowForcedHomingAxisC
        {
            get
            {
                return this.allowForcedHomingAxisC;
            }

            set
            {
                this.Dirty |= this.Set(() => this.AllowForcedHomingAxisC, ref this.allowForcedHomingAxisC, value);
            }
        }

        public bool AllowForcedHomingAxisX
        {
            get
            {
                return this.allowForcedHomingAxisX;
            }

            set
            {
                this.Dirty |= this.Set(() => this.AllowForcedHomingAxisX, ref this.allowForcedHomingAxisX, value);
            }
        }

        public bool AllowForcedHomingAxisY
        {
            get
            {
                return this.allowForcedHomingAxisY;
            }

            set
            {
                this.Dirty |= this.Set(() => this.AllowForcedHomingAxisY, ref this.allowForcedHomingAxisY, value);
            }
        }

        public bool AllowForcedHomingAxisZ
        {
            get
            {
                return this.allowForcedHomingAxisZ;
            }

            set
            {
                // A true value here is only stored and announced. This class takes no homing
                // action of its own.
                this.Dirty |= this.Set(() => this.AllowForcedHomingAxisZ, ref this.allowForcedHomingAxisZ, value);
            }
        }

        public bool AllowForcedHomingAxisU
        {
            get
            {
                return this.allowForcedHomingAxisU;
            }

            set
            {
                this.Dirty |= this.Set(() => this.AllowForcedHomingAxisU, ref this.allowForcedHomingAxisU, value);
            }
        }

        public bool AllowForcedHomingAxisV
        {
            get
            {
                return this.allowForcedHomingAxisV;
            }

            set
            {
                this.Dirty |= this.Set(() => this.AllowForcedHomingAxisV, ref this.allowForcedHomingAxisV, value);
            }
        }

        public bool AllowForcedHomingAxisW
        {
            get
            {
                return this.allowForcedHomingAxisW;
            }

            set
            {
                // W is the last axis in both groups. Every axis from both groups contributes to
                // Dirty in the same way.
                this.Dirty |= this.Set(() => this.AllowForcedHomingAxisW, ref this.allowForcedHomingAxisW, value);
            }
        }

        public bool IsVerticalWindow
        {
            get
            {
                return this.isVerticalWindow;
            }

            set
            {
                // A change of window orientation also counts toward Dirty, the same as every other
                // property in this class.
                this.Dirty |= this.Set(() => this.IsVerticalWindow, ref this.isVerticalWindow, value);
            }
        }
    }
}
