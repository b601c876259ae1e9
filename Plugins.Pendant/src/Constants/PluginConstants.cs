/*
 * Holds the plugin's fixed settings and the tables that turn each supported device's own button
 * and switch codes into the shared PendantControl slots. Every scalar value is a const, while each
 * list, set and CompositeID member is a property whose getter builds a new object on every read,
 * so a caller may change what it receives without affecting later reads. The dictionary tables are
 * static fields, created once and shared by all code that reads them, so a change made through one
 * reference is seen everywhere. Different devices reuse the same generic slots, so a
 * PendantControl value has meaning only together with the table it came from.
 */
using System.Collections.Generic;
using Plugins.Pendant.Models;
using System;
using System.Windows.Media.Imaging;
using Plugins.Pendant.XHCModule;
using Plugins.Pendant.XInputModule;
using Shared.Models;

namespace Plugins.Pendant.Constants
{
    /// <summary>
    /// Const members are copied into the code that uses them when that code is compiled, so
    /// changing a value here takes effect in another assembly only after that assembly is rebuilt.
    /// </summary>
    public static class PluginConstants
    {
        /// <remarks>To insert in logs.</remarks>
        public const string PluginLabel = "PendantSupport";
        // Window dimensions
        public const double MaxWindowHeightSmallFont = 900;
        /// <summary>
        /// Paired with MaxWindowHeightSmallFont as the size cap for the small font; 1300 by 900
        /// gives a width-to-height ratio of about 1.44.
        /// </summary>
        public const double MaxWindowWidthSmallFont = 1300;
        public const double DefaultFontSize = 12;
        /// <summary>
        /// LargeFontSize is 16 against the default of 12, a factor of 4/3, so text sized for the
        /// default grows by a third.
        /// </summary>
        public const double LargeFontSize = 16;
        // Theme
        public const string FallbackThemeId = "DarkMatter";

        /// <summary>
        /// The PL pendant polling and search intervals share a unit with the timeout below, so the
        /// three values must be changed together if that unit changes.
        /// </summary>
        public const int PlPendantPollingInterval = 100;
        public const int PlPendantSearchInterval = 1000;
        /// <summary>
        /// At one search every 1000, a timeout of 30000 spans 30 search intervals.
        /// </summary>
        public const int PlPendantSearchTimeOut = 30000;
        public const string PlPendantFactoryDefaultIp = "192.168.10.11";
        public const string PlPendantFactoryDefaultMask = "255.255.255.0";
        public const string PlPendantLabel = "PlPendant";
        /// <summary>
        /// Both entries of ShuttleDevices share this vendor id, so only the XhcDevice product code
        /// tells the WHB04-L and WHB04B apart.
        /// </summary>
        public const int XhcVendorId = 0x10CE;
        /// <summary>
        /// The WHB display is refreshed about three times per second and shows values rounded to
        /// three decimal places.
        /// </summary>
        public const int WhbDisplayUpdateInterval = 330;
        public const int WhbDisplayMeaningfulDigits = 3;

        /// <summary>
        /// The default divider of 20 sits inside the 1 to 40 range given by the min and max
        /// defaults below; keep it between them if either bound changes.
        /// </summary>
        public const float WhbEncoderSpeedDividerDefault = 20f;
        public const float WhbEncoderSpeedDividerMinDefault = 1f;
        public const float WhbEncoderSpeedDividerMaxDefault = 40f;

        /// <summary>
        /// Display names for the XHC models: one for the WHB04-L, one for a WHB04B whose variant is
        /// not yet known, and one each for the gray and orange WHB04B variants.
        /// </summary>
        public const string Whb04LDeviceName = "XHC WHB04-L Controller";
        public const string Whb04BUndefinedModificationDeviceName = "XHC WHB04B-x controller";
        public const string Whb04BGrayDeviceName = "XHC WHB04B-x (gray) controller";
        public const string Whb04BOrangeDeviceName = "XHC WHB04B-x (orange) controller";

        // Shortcuts
        public const int ModifierButtonsCount = 4;
        /// <summary>
        /// Positions inside a shortcut: index 0 holds the function, index 1 the main button, and
        /// modifiers begin at index 2, so with ModifierButtonsCount of 4 they would take indices 2
        /// to 5.
        /// </summary>
        public const int ShortcutModifiersStartIndex = 2;
        public const int ShortcutMainButtonIndex = 1;
        public const int ShortcutFunctionIndex = 0;
        //XInput
        public const short XInputLeftThumbDeadZone = 1000;     // 0.03051 = 1000/32767.
        public const short XInputRightThumbDeadZone = 1000;    // 0.03051 = 1000/32767.
        public const short XInputTriggerDeadZone = 30;         // 0.118 = 30/255.
        /// <summary>
        /// XInput state is polled at 100, the same value as PlPendantPollingInterval.
        /// </summary>
        public const int XInputStatePollingInterval = 100;
        /// <summary>
        /// XInput and DirectInput are the two Windows game controller interfaces these labels name.
        /// </summary>
        public const string XInputLabel = "XInput";
        public const string DirectInputLabel = "DirectInput";
        public const string NoDataLabel = "No data available";

        // Default values
        public const int DefaultIntValue = -1;
        public const double DefaultDoubleValue = -1;

        /// <summary>
        /// With the 0.95 release factor below, a press threshold of 0.5 would release at 0.475, and
        /// one of 0.9 at 0.855.
        /// </summary>
        public const float ThresholdForContJog = 0.5f;
        public const float ThresholdForStepJog = 0.9f;
        /// <summary>
        /// A pressed function is released once the value falls to 0.95 times its press threshold,
        /// so the release point is kept a little apart from the press point.
        /// </summary>
        public const float HysteresisForReleaseFunc = 0.95f;
        /// <summary>
        /// True and false as numbers, so an on or off state can travel through the same float and
        /// double paths as analog values; the double pair below holds the same 0 and 1.
        /// </summary>
        public const float FloatFalseValue = 0.0f;
        public const float FloatTrueValue = 1.0f;
        public const double DoubleFalseValue = 0.0;
        public const double DoubleTrueValue = 1.0;
        public const double DefaultAnalogAxisValueChanged = 1;
        /// <summary>
        /// Values rounded to AnalogFuncRoundDigits (5) differ by at least 0.00001 when they are not
        /// equal, which is ten times this tolerance, so two different rounded values are never
        /// treated as equal.
        /// </summary>
        public const double MinDoubleValueDifference = 0.000001;

        // Default child window dimensions
        public const float SmallChildWindowHeightMultiplier = 0.6f;
        /// <summary>
        /// Fractions of a reference size: small windows take 0.6 of the height and 0.5 of the
        /// width, normal ones 0.8 and 0.9. Against a 900 by 1300 reference, small would give 540 by
        /// 650 and normal 720 by 1170.
        /// </summary>
        public const float SmallChildWindowWidthMultiplier = 0.5f;
        public const float NormalChildWindowHeightMultiplier = 0.8f;
        public const float NormalChildWindowWidthMultiplier = 0.9f;

        // Analog values defaults
        public const double DefaultAxisMinValue = -1;
        /// <summary>
        /// The default axis range runs from -1 to 1, symmetric around zero, while percent values
        /// default to 0 to 100.
        /// </summary>
        public const double DefaultAxisMaxValue = 1;
        public const double DefaultPercentMinValue = 0;
        public const double DefaultPercentMaxValue = 100;
        public const double DefaultJogStepValue = 10;
        public const double DefaultEncoderMaxVelocity = 100;

        // Analog bounds
        public const float AxisValueChangedStep = 0.12f; // (0.3 - (-0.3)) / 5 = 0.12f
        /// <summary>
        /// Over the default axis span of -1 to 1, a step of 0.2 gives ten steps from end to end,
        /// and the encoder step of 0.05 gives forty.
        /// </summary>
        public const double PotentiometerValueStep = 0.2;
        public const double EncoderValueStep = 0.05;
        /// <summary>
        /// Rounding to two digits turns 0.126 into 0.13.
        /// </summary>
        public const int StepMeaningfulDigits = 2; // 0.003 -> 0
        public const int AnalogFuncRoundDigits = 5;  // 0.3335328 -> 0.33353


        /// <summary>
        /// Ids come grouped: jog step and rate with their limits, the three jog mode buttons and
        /// the current mode, then the Fr, Rr and Sp groups with their bounds and current values,
        /// six AxisCoord ids and six AxisMCoord ids, and finally units, plasma voltage, machine
        /// enable and BtnMCoordId, 37 ids in all. A new list is built on each read, so adding to or
        /// removing from it changes only that caller's copy.
        /// </summary>
        public static List<CompositeID> SubscribedHostControls
        {
            get
            {
                return new List<CompositeID> { PMID.JogStepId,
                    PMID.JogRate,
                    PMID.JogRateMinId,
                    PMID.JogRateMaxId,
                    PMID.BtnJogModeStepId,
                    PMID.BtnJogModeMpgId,
                    PMID.BtnJogModeContId,
                    PMID.CurrentJogModeId,
                    PMID.FrMinId,
                    PMID.FrCurMinuteId,
                    PMID.FrCurPercent,
                    PMID.FrMaxId,
                    PMID.RrMinId,
                    PMID.RrCurMinuteId,
                    PMID.RrCurPercent,
                    PMID.RrMaxId,
                    PMID.SpLowId,
                    PMID.SpCurMinuteId,
                    PMID.SpCurPercent,
                    PMID.SpHighId,
                    PMID.AxisXCoordId,
                    PMID.AxisYCoordId,
                    PMID.AxisZCoordId,
                    PMID.AxisACoordId,
                    PMID.AxisBCoordId,
                    PMID.AxisCCoordId,
                    PMID.AxisMCoordXId,
                    PMID.AxisMCoordYId,
                    PMID.AxisMCoordZId,
                    PMID.AxisMCoordAId,
                    PMID.AxisMCoordBId,
                    PMID.AxisMCoordCId,
                    PMID.LedCurrentServerUnitsId,
                    PMID.PlasmaVoltageDesired,
                    PMID.PlasmaVoltageCurrent,
                    PMID.BtnMachineEnableId,
                    PMID.BtnMCoordId };
            }
        }

        /// <summary>
        /// A new set is built on each read; it holds two device ids, both under XhcVendorId, one
        /// for the WHB04-L product code and one for the WHB04B.
        /// </summary>
        public static HashSet<DeviceId> ShuttleDevices
        {
            get
            {
                return new HashSet<DeviceId>
                {
                    new DeviceId(XhcVendorId, (int)XhcDevice.Whb04L),
                    new DeviceId(XhcVendorId, (int)XhcDevice.Whb04B)
                };
            }
        }

        /// <summary>
        /// One entry for each of M1 to M4, matching ModifierButtonsCount of 4, each starting with
        /// PendantControl.None as its control. The list is rebuilt on every read, so callers can
        /// change it without affecting the defaults.
        /// </summary>
        public static List<ModifierMapping> DefaultModifiers
        {
            get
            {
                return new List<ModifierMapping>
                {
                    new ModifierMapping(ModifierButtons.M1, PendantControl.None),
                    new ModifierMapping(ModifierButtons.M2, PendantControl.None),
                    new ModifierMapping(ModifierButtons.M3, PendantControl.None),
                    new ModifierMapping(ModifierButtons.M4, PendantControl.None)
                };
            }
        }

        /// <summary>
        /// Pairs each generic button slot with a picture of the Xbox 360 control in that slot, with
        /// None first showing the not-available image. Button0 to Button13 follow the same order as
        /// XInputButtonMappings, and the trigger slots Button14 and Button15 have no entry in that
        /// table.
        /// </summary>
        public static List<ButtonItem> ButtonsX360
        {
            get
            {
                // Each read creates new BitmapImage objects from pack URIs that point into this
                // assembly's Resources/Images/Xbox360 folder, so repeated reads create new images
                // every time.
                return new List<ButtonItem>
                {
                    new ButtonItem(PendantControl.None, new BitmapImage(new Uri(@"pack://application:,,,/Plugins.Pendant;component/Resources/Images/Xbox360/NotAvailable.png", UriKind.Absolute))),
                    new ButtonItem(PendantControl.Button0, new BitmapImage(new Uri(@"pack://application:,,,/Plugins.Pendant;component/Resources/Images/Xbox360/360_X.png", UriKind.Absolute))),
                    new ButtonItem(PendantControl.Button1, new BitmapImage(new Uri(@"pack://application:,,,/Plugins.Pendant;component/Resources/Images/Xbox360/360_Y.png", UriKind.Absolute))),
                    new ButtonItem(PendantControl.Button2, new BitmapImage(new Uri(@"pack://application:,,,/Plugins.Pendant;component/Resources/Images/Xbox360/360_A.png", UriKind.Absolute))),
                    new ButtonItem(PendantControl.Button3, new BitmapImage(new Uri(@"pack://application:,,,/Plugins.Pendant;component/Resources/Images/Xbox360/360_B.png", UriKind.Absolute))),
                    new ButtonItem(PendantControl.Button4, new BitmapImage(new Uri(@"pack://application:,,,/Plugins.Pendant;component/Resources/Images/Xbox360/360_Left_Stick.png", UriKind.Absolute))),
                    new ButtonItem(PendantControl.Button5, new BitmapImage(new Uri(@"pack://application:,,,/Plugins.Pendant;component/Resources/Images/Xbox360/360_Right_Stick.png", UriKind.Absolute))),
                    new ButtonItem(PendantControl.Button6, new BitmapImage(new Uri(@"pack://application:,,,/Plugins.Pendant;component/Resources/Images/Xbox360/360_Dpad_Down.png", UriKind.Absolute))),
                    new ButtonItem(PendantControl.Button7, new BitmapImage(new Uri(@"pack://application:,,,/Plugins.Pendant;component/Resources/Images/Xbox360/360_Dpad_Up.png", UriKind.Absolute))),
                    new ButtonItem(PendantControl.Button8, new BitmapImage(new Uri(@"pack://application:,,,/Plugins.Pendant;component/Resources/Images/Xbox360/360_Dpad_Left.png", UriKind.Absolute))),
                    new ButtonItem(PendantControl.Button9, new BitmapImage(new Uri(@"pack://application:,,,/Plugins.Pendant;component/Resources/Images/Xbox360/360_Dpad_Right.png", UriKind.Absolute))),
                    new ButtonItem(PendantControl.Button10, new BitmapImage(new Uri(@"pack://application:,,,/Plugins.Pendant;component/Resources/Images/Xbox360/360_Back.png", UriKind.Absolute))),
                    new ButtonItem(PendantControl.Button11, new BitmapImage(new Uri(@"pack://application:,,,/Plugins.Pendant;component/Resources/Images/Xbox360/360_Start.png", UriKind.Absolute))),
                    new ButtonItem(PendantControl.Button12, new BitmapImage(new Uri(@"pack://application:,,,/Plugins.Pendant;component/Resources/Images/Xbox360/360_LB.png", UriKind.Absolute))),
                    new ButtonItem(PendantControl.Button13, new BitmapImage(new Uri(@"pack://application:,,,/Plugins.Pendant;component/Resources/Images/Xbox360/360_RB.png", UriKind.Absolute))),
                    new ButtonItem(PendantControl.Button14, new BitmapImage(new Uri(@"pack://application:,,,/Plugins.Pendant;component/Resources/Images/Xbox360/360_LT.png", UriKind.Absolute))),
                    new ButtonItem(PendantControl.Button15, new BitmapImage(new Uri(@"pack://application:,,,/Plugins.Pendant;component/Resources/Images/Xbox360/360_RT.png", UriKind.Absolute))),
                };
            }
        }

        /// <summary>
        /// None comes first with the not-available image, then the four stick directions: Axis0 and
        /// Axis1 are the left stick X and Y, and Axis2 and Axis3 the right stick. The triggers
        /// appear as Button14 and Button15 in ButtonsX360, not here.
        /// </summary>
        public static List<ButtonItem> AxesX360
        {
            get
            {
                return new List<ButtonItem>
                {
                    new ButtonItem(PendantControl.None, new BitmapImage(new Uri(@"pack://application:,,,/Plugins.Pendant;component/Resources/Images/Xbox360/NotAvailable.png", UriKind.Absolute))),
                    new ButtonItem(PendantControl.Axis0, new BitmapImage(new Uri(@"pack://application:,,,/Plugins.Pendant;component/Resources/Images/Xbox360/360_Left_Stick_X.png", UriKind.Absolute))),
                    new ButtonItem(PendantControl.Axis1, new BitmapImage(new Uri(@"pack://application:,,,/Plugins.Pendant;component/Resources/Images/Xbox360/360_Left_Stick_Y.png", UriKind.Absolute))),
                    new ButtonItem(PendantControl.Axis2, new BitmapImage(new Uri(@"pack://application:,,,/Plugins.Pendant;component/Resources/Images/Xbox360/360_Right_Stick_X.png", UriKind.Absolute))),
                    new ButtonItem(PendantControl.Axis3, new BitmapImage(new Uri(@"pack://application:,,,/Plugins.Pendant;component/Resources/Images/Xbox360/360_Right_Stick_Y.png", UriKind.Absolute)))
                };
            }
        }

        /// <summary>
        /// One rate for each modifier state, rising by 1.0 per modifier from 1.0 with no modifier
        /// to 5.0 for M4, so each higher modifier gives a larger rate.
        /// </summary>
        public static List<AxisValueChangeRate> DefaultChangeRates
        {
            get
            {
                return new List<AxisValueChangeRate>()
                {
                    new AxisValueChangeRate(ModifierButtons.None, 1.0),
                    new AxisValueChangeRate(ModifierButtons.M1, 2.0),
                    new AxisValueChangeRate(ModifierButtons.M2, 3.0),
                    new AxisValueChangeRate(ModifierButtons.M3, 4.0),
                    new AxisValueChangeRate(ModifierButtons.M4, 5.0)
                };
            }
        }

        /// <summary>
        /// Returns a newly constructed default CompositeID on every read rather than a shared
        /// instance.
        /// </summary>
        public static CompositeID DefaultCompositeId
        {
            get
            {
                return new CompositeID();
            }
        }

        /// <remarks>Mapping of PL Pendant buttons (from config) to general pendant control.</remarks>
        public static Dictionary<PLPendantButton, PendantControl> PlPendantButtonMappings = new Dictionary<PLPendantButton, PendantControl>
        {
            { PLPendantButton.F1, PendantControl.Button0 },
            { PLPendantButton.F2, PendantControl.Button1 },
            { PLPendantButton.F3, PendantControl.Button2 },
            { PLPendantButton.F4, PendantControl.Button3 },
            { PLPendantButton.F5, PendantControl.Button4 },
            { PLPendantButton.Minus, PendantControl.Button5 },
            { PLPendantButton.Plus, PendantControl.Button6 }
        };
        /// <summary>
        /// Off maps to no control, and FRO takes Axis4 after the four motion axes. The WHB table
        /// uses Axis4 for SwitchSpindle and the WHB04B table for B, so the same slot means
        /// different controls on each device.
        /// </summary>
        public static Dictionary<PLPendantAxis, PendantControl> PlPendantAxisMappings = new Dictionary<PLPendantAxis, PendantControl>
        {
            { PLPendantAxis.Off, PendantControl.None },
            { PLPendantAxis.X, PendantControl.Axis0 },
            { PLPendantAxis.Y, PendantControl.Axis1 },
            { PLPendantAxis.Z, PendantControl.Axis2 },
            { PLPendantAxis.A, PendantControl.Axis3 },
            { PLPendantAxis.FRO, PendantControl.Axis4 },
        };

        /// <remarks>Mapping of WHB Pendant buttons (XHC model) to general pendant control.</remarks>
        public static Dictionary<WHBPendantControl, PendantControl> WhbPendantButtonMappings = new Dictionary<WHBPendantControl, PendantControl>
        {
            { WHBPendantControl.Reset, PendantControl.Button0 },
            { WHBPendantControl.Stop, PendantControl.Button1 },
            { WHBPendantControl.GoToZero, PendantControl.Button2 },
            { WHBPendantControl.GoToZeroSecondState, PendantControl.Button3 },
            { WHBPendantControl.Start, PendantControl.Button4 },
            { WHBPendantControl.Rewind, PendantControl.Button5 },
            { WHBPendantControl.ProbeZ, PendantControl.Button6 },
            { WHBPendantControl.Spindle, PendantControl.Button7 },
            { WHBPendantControl.SafeZ, PendantControl.Button8 },
            { WHBPendantControl.GoHome, PendantControl.Button9 },
            { WHBPendantControl.Macro1, PendantControl.Button10 },
            { WHBPendantControl.Macro2, PendantControl.Button11 },
            { WHBPendantControl.Macro3, PendantControl.Button12 },
            { WHBPendantControl.Macro6, PendantControl.Button13 },
            { WHBPendantControl.Macro7, PendantControl.Button14 },
            { WHBPendantControl.DivideByTwo, PendantControl.Button15 },
            { WHBPendantControl.ZeroAxis, PendantControl.Button16 },
            { WHBPendantControl.Step, PendantControl.Button17 },
            { WHBPendantControl.MPG, PendantControl.Button18 }
        };
        /// <summary>
        /// A selector position of None maps to no control, and the spindle and feed positions sit
        /// on Axis4 and Axis5 after the four motion axes.
        /// </summary>
        public static Dictionary<WHBPendantControl, PendantControl> WhbPendantAxisMappings = new Dictionary<WHBPendantControl, PendantControl>
        {
            { WHBPendantControl.None, PendantControl.None },
            { WHBPendantControl.SwitchX, PendantControl.Axis0 },
            { WHBPendantControl.SwitchY, PendantControl.Axis1 },
            { WHBPendantControl.SwitchZ, PendantControl.Axis2 },
            { WHBPendantControl.SwitchA, PendantControl.Axis3 },
            { WHBPendantControl.SwitchSpindle, PendantControl.Axis4 },
            { WHBPendantControl.SwitchFeed, PendantControl.Axis5 },
        };

        /// <summary>
        /// Generic slots are numbered without gaps in the order of the device codes. This field is
        /// readonly, unlike the older tables, but the dictionary itself can still be changed.
        /// </summary>
        public static readonly Dictionary<WHB04BPendantControl, PendantControl> Whb04BPendantButtonMappings = new Dictionary<WHB04BPendantControl, PendantControl>
        {
            { WHB04BPendantControl.None, PendantControl.None },
            { WHB04BPendantControl.Reset, PendantControl.Button0 },
            { WHB04BPendantControl.Stop, PendantControl.Button1 },
            { WHB04BPendantControl.Start, PendantControl.Button2 },
            { WHB04BPendantControl.FeedPlus, PendantControl.Button3 },
            { WHB04BPendantControl.FeedMinus, PendantControl.Button4 },
            { WHB04BPendantControl.SpindlePlus, PendantControl.Button5 },
            { WHB04BPendantControl.SpindleMinus, PendantControl.Button6 },
            { WHB04BPendantControl.MOrigin, PendantControl.Button7 },
            { WHB04BPendantControl.SafeZ, PendantControl.Button8 },
            { WHB04BPendantControl.WOrigin, PendantControl.Button9 },
            { WHB04BPendantControl.SpindleToggle, PendantControl.Button10 },
            { WHB04BPendantControl.Function, PendantControl.Button11 },
            { WHB04BPendantControl.SwitchCoord, PendantControl.Button12},
        };

        /// <summary>
        /// Off maps to no control, just like Unknown, so that selector position never counts as an
        /// axis. Jog mode positions take Axis6 to Axis10.
        /// </summary>
        public static readonly Dictionary<WHB04BSwitchControl, PendantControl> Whb04BPendantAxisMappings = new Dictionary<WHB04BSwitchControl, PendantControl>
        {
            { WHB04BSwitchControl.Unknown, PendantControl.None },
            { WHB04BSwitchControl.Off, PendantControl.None },
            { WHB04BSwitchControl.X, PendantControl.Axis0 },
            { WHB04BSwitchControl.Y, PendantControl.Axis1 },
            { WHB04BSwitchControl.Z, PendantControl.Axis2 },
            { WHB04BSwitchControl.A, PendantControl.Axis3 },
            { WHB04BSwitchControl.B, PendantControl.Axis4 },
            { WHB04BSwitchControl.C, PendantControl.Axis5 },
            { WHB04BSwitchControl.JogOne, PendantControl.Axis6 },
            { WHB04BSwitchControl.JogTen, PendantControl.Axis7 },
            { WHB04BSwitchControl.JogHundred, PendantControl.Axis8 },
            { WHB04BSwitchControl.JogLead, PendantControl.Axis9 },
            { WHB04BSwitchControl.JogMPG, PendantControl.Axis10 },
        };

        /// <summary>
        /// Slots continue without gaps in the order of the device codes, so Step maps to Button15.
        /// </summary>
        public static readonly Dictionary<Whb04BOrangePendantButton, PendantControl> Whb04BOrangePendantButtonMappings = new Dictionary<Whb04BOrangePendantButton, PendantControl>
        {
            { Whb04BOrangePendantButton.None, PendantControl.None },
            { Whb04BOrangePendantButton.MacroOne, PendantControl.Button0 },
            { Whb04BOrangePendantButton.MacroTwo, PendantControl.Button1 },
            { Whb04BOrangePendantButton.MacroThree, PendantControl.Button2 },
            { Whb04BOrangePendantButton.MacroFour, PendantControl.Button3 },
            { Whb04BOrangePendantButton.Reset, PendantControl.Button4 },
            { Whb04BOrangePendantButton.MacroFive, PendantControl.Button5 },
            { Whb04BOrangePendantButton.MacroSix, PendantControl.Button6 },
            { Whb04BOrangePendantButton.MacroSeven, PendantControl.Button7 },
            { Whb04BOrangePendantButton.MacroTen, PendantControl.Button8 },
            { Whb04BOrangePendantButton.Stop, PendantControl.Button9 },
            { Whb04BOrangePendantButton.Function, PendantControl.Button10 },
            { Whb04BOrangePendantButton.MacroEight, PendantControl.Button11 },
            { Whb04BOrangePendantButton.MacroNine, PendantControl.Button12 },
            { Whb04BOrangePendantButton.Start, PendantControl.Button13},
            { Whb04BOrangePendantButton.Continuous, PendantControl.Button14},
            { Whb04BOrangePendantButton.Step, PendantControl.Button15},
        };

        /// <summary>
        /// Unknown and Off both map to no control, and X to C take Axis0 to Axis5, the same slots
        /// as the WHB04B axis table. Jog mode positions are kept in the separate table below, which
        /// starts at Axis6 so the two tables never share a slot.
        /// </summary>
        public static readonly Dictionary<Whb04BOrangeAxisSwitch, PendantControl> Whb04BRev2PendantAxisMappings = new Dictionary<Whb04BOrangeAxisSwitch, PendantControl>
        {
            { Whb04BOrangeAxisSwitch.Unknown, PendantControl.None },
            { Whb04BOrangeAxisSwitch.Off, PendantControl.None },
            { Whb04BOrangeAxisSwitch.X, PendantControl.Axis0 },
            { Whb04BOrangeAxisSwitch.Y, PendantControl.Axis1 },
            { Whb04BOrangeAxisSwitch.Z, PendantControl.Axis2 },
            { Whb04BOrangeAxisSwitch.A, PendantControl.Axis3 },
            { Whb04BOrangeAxisSwitch.B, PendantControl.Axis4 },
            { Whb04BOrangeAxisSwitch.C, PendantControl.Axis5 },
        };

        /// <summary>
        /// Jog mode positions start at Axis6 so they never clash with the axis switch slots.
        /// TwoPercent maps to no control, like Unknown.
        /// </summary>
        public static readonly Dictionary<Whb04BOrangeJogModeSwitch, PendantControl> Whb04BRev2PendantJogModeMappings = new Dictionary<Whb04BOrangeJogModeSwitch, PendantControl>
        {
            { Whb04BOrangeJogModeSwitch.Unknown, PendantControl.None },
            { Whb04BOrangeJogModeSwitch.TwoPercent, PendantControl.None },
            { Whb04BOrangeJogModeSwitch.FivePercent, PendantControl.Axis6 },
            { Whb04BOrangeJogModeSwitch.TenPercent, PendantControl.Axis7 },
            { Whb04BOrangeJogModeSwitch.ThirtyPercent, PendantControl.Axis8 },
            { Whb04BOrangeJogModeSwitch.Lead, PendantControl.Axis9 },
            { Whb04BOrangeJogModeSwitch.SixtyPercent, PendantControl.Axis10 },
            { Whb04BOrangeJogModeSwitch.HundredPercent, PendantControl.Axis11 },
        };

        /// <remarks>Mapping of XInput buttons (Win32 constant) to general pendant control.</remarks>
        public static Dictionary<GamepadButtonFlags, PendantControl> XInputButtonMappings = new Dictionary<GamepadButtonFlags, PendantControl>
        {
            { GamepadButtonFlags.X, PendantControl.Button0 },
            { GamepadButtonFlags.Y, PendantControl.Button1 },
            { GamepadButtonFlags.A, PendantControl.Button2 },
            { GamepadButtonFlags.B, PendantControl.Button3 },
            { GamepadButtonFlags.LeftThumb, PendantControl.Button4 },
            { GamepadButtonFlags.RightThumb, PendantControl.Button5 },
            { GamepadButtonFlags.DPadDown, PendantControl.Button6 },
            { GamepadButtonFlags.DPadUp, PendantControl.Button7 },
            { GamepadButtonFlags.DPadLeft, PendantControl.Button8 },
            { GamepadButtonFlags.DPadRight, PendantControl.Button9 },
            { GamepadButtonFlags.Back, PendantControl.Button10 },
            { GamepadButtonFlags.Start, PendantControl.Button11 },
            { GamepadButtonFlags.LeftShoulder, PendantControl.Button12 },
            { GamepadButtonFlags.RightShoulder, PendantControl.Button13 },
        };
    }
}
