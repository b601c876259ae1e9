/*
 * Copies theme colors out of the application's merged resource dictionaries into this view model's
 * color properties. LoadColorsFromResources walks Application.Current.Resources.MergedDictionaries
 * in collection order and skips any dictionary that IsCurrentTheme rejects. For each accepted
 * dictionary it tests a fixed list of keys, each produced by GetResourceKey from a numeric
 * argument. When a key holds a non-null value, that value is unboxed to System.Windows.Media.Color
 * and written to the matching property; when the key is missing, that property keeps its current
 * value. Accepted dictionaries are read one after another, so a later one overwrites any property
 * an earlier one also set.
 */
using System.Windows.Media;
using System.Windows;
using System.Runtime.CompilerServices;
using GalaSoft.MvvmLight;
using static ProtectionRuntime.HiddenStrings;

namespace Ui.ViewModels
{
    public partial class ColorSetupViewModel : ViewModelBase
    {
        /// <summary>
        /// Stops the JIT from inlining this method into its callers, so it keeps its own frame in
        /// stack traces and profiler output.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]

        private void LoadColorsFromResources()
        {
            // Worked case: two accepted dictionaries both hold the key behind
            // PrimaryBackgroundColor, the first with a dark value and the second with a light one.
            // The first pass sets the dark color and the second pass replaces it, so the light
            // color remains. A property whose key is in neither dictionary is untouched on both
            // passes. With an empty MergedDictionaries list the loop body never runs and every
            // property keeps its current value.
            foreach (var dictionary in Application.Current.Resources.MergedDictionaries)
            {
                // Dictionaries that fail IsCurrentTheme are not read at all, even if they hold
                // a key with the same name. That keeps non-color entries out of the Color casts
                // below.
                if (!IsCurrentTheme(dictionary))
                {
                    // Moving to the next entry instead of leaving the loop lets a later dictionary
                    // in the list still be read, even after a rejected one.
                    continue;
                }

                #region Primary Background Color

                // The ResourceDictionary indexer returns null for an absent key, and unboxing null
                // into the Color struct would throw NullReferenceException. This guard turns a
                // missing key, or a key stored with a null value, into "leave the property alone".
                // Every block in this loop calls GetResourceKey twice with one argument, once for
                // the test and once for the read. The two arguments must stay identical; otherwise
                // the test checks one entry and the read takes another.
                if (dictionary[GetResourceKey(115926)] != null)
                {
                    // The stored value must be a boxed Color. A SolidColorBrush, a string or any
                    // other type under this key throws InvalidCastException here and ends the
                    // whole method.
                    PrimaryBackgroundColor =
                        (Color)dictionary[GetResourceKey(115926)];
                }

                #endregion

                #region Secondary Background

                // Every block below follows the same test-then-unbox shape. Adding a color means
                // adding a property plus one block that uses a single GetResourceKey argument in
                // both places.
                if (dictionary[GetResourceKey(116022)] != null)
                {
                    SecondaryBackgroundColor = (Color) dictionary[GetResourceKey(116022)];
                }
                #endregion

                #region Disabled Primary Background Color

                // Disabled variants are read independently of their enabled counterparts. A theme
                // that supplies only PrimaryBackgroundColor leaves DisabledPrimaryBackgroundColor
                // at whatever value it held before this call.
                if (dictionary[GetResourceKey(116144)] != null)
                {
                    DisabledPrimaryBackgroundColor =
                        (Color)dictionary[GetResourceKey(116144)];
                }

                #endregion

                #region Disabled Secondary Background

                if (dictionary[GetResourceKey(116282)] != null)
                {
                    DisabledSecondaryBackgroundColor =
                        (Color) dictionary[GetResourceKey(116282)];
                }

                #endregion

                #region Tertiary Background Color

                // Within one dictionary the order of these blocks does not affect the result,
                // because each block writes a different property. Only the order of the
                // dictionaries matters, and only when two of them share a key.
                if (dictionary[GetResourceKey(116406)] != null)
                {
                    TertiaryBackgroundColor = (Color)dictionary[GetResourceKey(116406)];
                }

                #endregion

                #region Scroll Bar Thumb Background

                // A theme that omits this key leaves the scroll bar thumb color as it was. A
                // switch between themes therefore only replaces it if the new theme defines it.
                if (dictionary[GetResourceKey(116524)] != null)
                {
                    ScrollBarThumbBackgroundColor =
                        (Color) dictionary[GetResourceKey(116524)];
                }

                #endregion

                #region Glow Effect Color

                // GlowEffectColor has its own key, apart from the green, yellow and red glow
                // colors read further down. Setting one of them does not set the others.
                if (dictionary[GetResourceKey(116626)] != null)
                {
                    GlowEffectColor = (Color)dictionary[GetResourceKey(116626)];
                }

                #endregion

                #region Highlight Color

                // HighlightColor is read once per accepted dictionary. If more than one accepted
                // dictionary defines it, the last one in MergedDictionaries order wins.
                if (dictionary[GetResourceKey(116698)] != null)
                {
                    HighlightColor = (Color)dictionary[GetResourceKey(116698)];
                }

                #endregion

                #region Button Background

                // The button colors here cover a base background, a disabled background, a
                // pressed-down background and three pressed-down borders (plain, mouse-over and
                // disabled). Each comes from its own key.
                if (dictionary[GetResourceKey(116782)] != null)
                {
                    ButtonBackgroundColor = (Color) dictionary[GetResourceKey(116782)];
                }

                #endregion

                #region Disabled Button Background

                if (dictionary[GetResourceKey(116896)] != null)
                {
                    DisabledButtonBackgroundColor =
                        (Color)dictionary[GetResourceKey(116896)];
                }

                #endregion

                #region Button Down Background Color

                // Pressed-down colors do not fall back to the base button colors. If this key is
                // missing, ButtonDownBackgroundColor keeps its earlier value even though
                // ButtonBackgroundColor may have just changed.
                if (dictionary[GetResourceKey(117018)] != null)
                {
                    ButtonDownBackgroundColor = (Color) dictionary[GetResourceKey(117018)];
                }

                #endregion

                #region Button Down Border Color

                if (dictionary[GetResourceKey(117124)] != null)
                {
                    ButtonDownBorderColor = (Color)dictionary[GetResourceKey(117124)];
                }

                #endregion

                #region ButtonDownMouseOverBorderColor

                if (dictionary[GetResourceKey(117240)] != null)
                {
                    ButtonDownMouseOverBorderColor = (Color)dictionary[GetResourceKey(117240)];
                }

                #endregion

                #region ButtonDownDisabledBorderColor

                if (dictionary[GetResourceKey(117372)] != null)
                {
                    ButtonDownDisabledBorderColor = (Color)dictionary[GetResourceKey(117372)];
                }

                #endregion

                #region Led Trigger Color

                if (dictionary[GetResourceKey(117502)] != null)
                {
                    ButtonDisabledLedTriggerColor = (Color)dictionary[GetResourceKey(117502)];
                }

                #endregion

                #region Main Button Border Color

                // ButtonBorderColor is read after the pressed-down borders. Since each block
                // writes a separate property, moving this block up or down changes nothing for a
                // single dictionary.
                if (dictionary[GetResourceKey(117608)] != null)
                {
                    ButtonBorderColor = (Color) dictionary[GetResourceKey(117608)];
                }

                #endregion

                #region Group Box Border Color

                // The border colors that follow (group box, alternate and alternate light) are
                // separate keys, and any subset of them may be present in a given theme.
                if (dictionary[GetResourceKey(117694)] != null)
                {
                    GroupBoxBorderColor = (Color) dictionary[GetResourceKey(117694)];
                }

                #endregion

                #region Alternate Border Color

                if (dictionary[GetResourceKey(117786)] != null)
                {
                    AlternateBorderColor = (Color)dictionary[GetResourceKey(117786)];
                }

                #endregion

                #region Alternate Light Border Color

                if (dictionary[GetResourceKey(117890)] != null)
                {
                    AlternateLightBorderColor = (Color)dictionary[GetResourceKey(117890)];
                }

                #endregion

                #region Group Body Background

                if (dictionary[GetResourceKey(118002)] != null)
                {
                    GroupBodyBackgroundColor = (Color)dictionary[GetResourceKey(118002)];
                }

                #endregion

                #region Error Color

                // ErrorColor and WarningIconColor are read the same way as the decorative colors.
                // A theme that lacks them leaves the previous error and warning colors in place.
                if (dictionary[GetResourceKey(118084)] != null)
                {
                    ErrorColor = (Color)dictionary[GetResourceKey(118084)];
                }

                #endregion

                #region WarningIconColor

                if (dictionary[GetResourceKey(118150)] != null)
                {
                    WarningIconColor = (Color)dictionary[GetResourceKey(118150)];
                }

                #endregion

                #region Led Green Color

                // Each LED hue (green, yellow and red) has four keys: fill, border, off-state fill
                // and glow. They are read one by one, so a theme can define the full green set and
                // omit the yellow set, which leaves the yellow colors at their earlier values.
                if (dictionary[GetResourceKey(118222)] != null)
                {
                    LedGreenColor = (Color)dictionary[GetResourceKey(118222)];
                }

                #endregion

                #region Led Green Border Color

                if (dictionary[GetResourceKey(118300)] != null)
                {
                    LedGreenBorderColor = (Color) dictionary[GetResourceKey(118300)];
                }

                #endregion

                #region Led Green Off Color

                if (dictionary[GetResourceKey(118384)] != null)
                {
                    LedGreenOffColor = (Color) dictionary[GetResourceKey(118384)];
                }

                #endregion

                #region Green Glow Effect Color

                // The green glow is separate from the LED fill. A theme that defines only
                // LedGreenColor gets a new fill while GreenGlowEffectColor stays as it was.
                if (dictionary[GetResourceKey(118470)] != null)
                {
                    GreenGlowEffectColor = (Color)dictionary[GetResourceKey(118470)];
                }

                #endregion

                #region Led Yellow Color

                // The yellow LED keys below repeat the green pattern of fill, off fill, border and
                // glow, although the off color is read before the border here. That order has no
                // effect on the result.
                if (dictionary[GetResourceKey(118552)] != null)
                {
                    LedYellowColor = (Color)dictionary[GetResourceKey(118552)];
                }

                #endregion

                #region Led Yellow Off Color

                if (dictionary[GetResourceKey(118628)] != null)
                {
                    LedYellowOffColor = (Color)dictionary[GetResourceKey(118628)];
                }

                #endregion

                #region Led Yellow Border Color

                if (dictionary[GetResourceKey(118716)] != null)
                {
                    LedYellowBorderColor = (Color)dictionary[GetResourceKey(118716)];
                }

                #endregion

                #region Yellow Glow Effect Color

                if (dictionary[GetResourceKey(118812)] != null)
                {
                    YellowGlowEffectColor = (Color)dictionary[GetResourceKey(118812)];
                }

                #endregion

                #region Led Red Color

                // The red LED keys follow the same four-part layout as green and yellow, with
                // border before off fill as in the green set.
                if (dictionary[GetResourceKey(118890)] != null)
                {
                    LedRedColor = (Color) dictionary[GetResourceKey(118890)];
                }

                #endregion

                #region Led Red Border Color

                if (dictionary[GetResourceKey(118960)] != null)
                {
                    LedRedBorderColor = (Color) dictionary[GetResourceKey(118960)];
                }

                #endregion

                #region Led Red Off Color

                if (dictionary[GetResourceKey(119036)] != null)
                {
                    LedRedOffColor = (Color)dictionary[GetResourceKey(119036)];
                }

                #endregion

                #region Red Glow Effect Color

                if (dictionary[GetResourceKey(119114)] != null)
                {
                    RedGlowEffectColor = (Color)dictionary[GetResourceKey(119114)];
                }

                #endregion

                #region Slider Line Color

                // Slider, tool tip, check box and text box colors are single keys each, with no
                // disabled or mouse-over variants read here.
                if (dictionary[GetResourceKey(119194)] != null)
                {
                    SliderLineColor = (Color)dictionary[GetResourceKey(119194)];
                }

                #endregion

                #region Tool Tip Border Color

                if (dictionary[GetResourceKey(119274)] != null)
                {
                    ToolTipBorderColor = (Color)dictionary[GetResourceKey(119274)];
                }

                #endregion

                #region Check Box Border Color

                if (dictionary[GetResourceKey(119362)] != null)
                {
                    CheckBoxBorderColor = (Color)dictionary[GetResourceKey(119362)];
                }

                #endregion

                #region Text Box Border Color

                if (dictionary[GetResourceKey(119450)] != null)
                {
                    TextBoxBorderColor = (Color)dictionary[GetResourceKey(119450)];
                }

                #endregion

                #region Menu Item Mouse Over Color

                // Mouse-over colors for top-level and sub-menu items are separate keys. A theme
                // may change one without the other.
                if (dictionary[GetResourceKey(119544)] != null)
                {
                    MenuItemMouseOverColor = (Color)dictionary[GetResourceKey(119544)];
                }

                #endregion

                #region Diagnostic Scroll Viewer Color

                // This color is read like the others, with the same null test and the same
                // unboxing cast.
                if (dictionary[GetResourceKey(119656)] != null)
                {
                    DiagnosticScrollViewerColor = (Color)dictionary[GetResourceKey(119656)];
                }
 
                #endregion

                #region Selected List Item Color

                if (dictionary[GetResourceKey(119766)] != null)
                {
                    SelectedListItemColor = (Color)dictionary[GetResourceKey(119766)];
                }

                #endregion

                #region Sub Menu Item Mouse Over Color

                if (dictionary[GetResourceKey(119872)] != null)
                {
                    SubMenuItemMouseOverColor = (Color)dictionary[GetResourceKey(119872)];
                }

                #endregion

                #region Btn On Off Pressed Background

                // The on/off button reads twelve colors. For pressed and released there are a
                // background, a mouse-over background and a border each. For pressed-disabled and
                // released-disabled there are a background and a border each. Finally there are
                // two icon colors, one for off and one for on.
                if (dictionary[GetResourceKey(119996)] != null)
                {
                    BtnOnOffPressedBackgroundColor = (Color)dictionary[GetResourceKey(119996)];
                }

                #endregion

                #region Btn On Off Pressed MouseOver Background

                if (dictionary[GetResourceKey(120148)] != null)
                {
                    BtnOnOffPressedMouseOverBackgroundColor =
                        (Color) dictionary[GetResourceKey(120148)];
                }

                #endregion

                #region Btn On Off Pressed Border Color

                if (dictionary[GetResourceKey(120292)] != null)
                {
                    BtnOnOffPressedBorderColor = (Color) dictionary[GetResourceKey(120292)];
                }

                #endregion

                #region Btn On Off Released Background

                if (dictionary[GetResourceKey(120420)] != null)
                {
                    BtnOnOffReleasedBackgroundColor = (Color)dictionary[GetResourceKey(120420)];
                }

                #endregion

                #region Btn On Off Released MouseOver Background

                if (dictionary[GetResourceKey(120576)] != null)
                {
                    BtnOnOffReleasedMouseOverBackgroundColor =
                        (Color) dictionary[GetResourceKey(120576)];
                }

                #endregion

                #region Btn On Off Released Border Color

                if (dictionary[GetResourceKey(120724)] != null)
                {
                    BtnOnOffReleasedBorderColor = (Color)dictionary[GetResourceKey(120724)];
                }

                #endregion

                #region Btn On Off Pressed Disabled Background

                // The disabled on/off colors are distinct keys from the enabled ones. A theme that
                // skips them keeps the previous disabled look while the enabled colors change.
                if (dictionary[GetResourceKey(120868)] != null)
                {
                    BtnOnOffPressedDisabledBackgroundColor = (Color)dictionary[GetResourceKey(120868)];
                }

                #endregion

                #region Btn On Off Pressed Disabled Border

                if (dictionary[GetResourceKey(121026)] != null)
                {
                    BtnOnOffPressedDisabledBorderColor =
                        (Color)dictionary[GetResourceKey(121026)];
                }

                #endregion

                #region Btn On Off Released Disabled Background

                if (dictionary[GetResourceKey(121186)] != null)
                {
                    BtnOnOffReleasedDisabledBackgroundColor = (Color)dictionary[GetResourceKey(121186)];
                }

                #endregion

                #region Btn On Off Released Disabled Border

                if (dictionary[GetResourceKey(121348)] != null)
                {
                    BtnOnOffReleasedDisabledBorderColor = (Color)dictionary[GetResourceKey(121348)];
                }

                #endregion

                #region Btn On Off Icon Off Color

                // The icon off and on colors are the last two on/off keys. They are independent of
                // the background and border keys above.
                if (dictionary[GetResourceKey(121472)] != null)
                {
                    BtnOnOffIconOffColor = (Color) dictionary[GetResourceKey(121472)];
                }

                #endregion

                #region Btn On Off Icon On Color

                if (dictionary[GetResourceKey(121564)] != null)
                {
                    BtnOnOffIconOnColor = (Color) dictionary[GetResourceKey(121564)];
                }

                #endregion

                #region Stop Button Pressed Background

                // The stop button reads ten colors with the same layout as the on/off button,
                // minus the two icon colors: pressed and released background, mouse-over
                // background and border, then disabled background and border for each state.
                if (dictionary[GetResourceKey(121674)] != null)
                {
                    BtnStopPressedBackgroundColor = (Color) dictionary[GetResourceKey(121674)];
                }

                #endregion

                #region Stop Button Pressed MouseOver Background

                if (dictionary[GetResourceKey(121822)] != null)
                {
                    BtnStopPressedMouseOverBackgroundColor =
                        (Color) dictionary[GetResourceKey(121822)];
                }

                #endregion

                #region Stop Button Pressed Border

                if (dictionary[GetResourceKey(121962)] != null)
                {
                    BtnStopPressedBorderColor = (Color) dictionary[GetResourceKey(121962)];
                }

                #endregion

                #region Stop Button Released Background

                if (dictionary[GetResourceKey(122086)] != null)
                {
                    BtnStopReleasedBackgroundColor = (Color)dictionary[GetResourceKey(122086)];
                }

                #endregion

                #region Stop Button Released MouseOver Background

                if (dictionary[GetResourceKey(122238)] != null)
                {
                    BtnStopReleasedMouseOverBackgroundColor =
                        (Color)dictionary[GetResourceKey(122238)];
                }

                #endregion

                #region Stop Button Released Border

                if (dictionary[GetResourceKey(122382)] != null)
                {
                    BtnStopReleasedBorderColor = (Color)dictionary[GetResourceKey(122382)];
                }

                #endregion

                #region Stop Button Pressed Disabled Background

                // Disabled stop-button colors come from their own keys and are not derived from
                // the enabled values read just above.
                if (dictionary[GetResourceKey(122522)] != null)
                {
                    BtnStopPressedDisabledBackgroundColor = (Color) dictionary[GetResourceKey(122522)];
                }

                #endregion

                #region Stop Button Pressed Disabled Border

                if (dictionary[GetResourceKey(122676)] != null)
                {
                    BtnStopPressedDisabledBorderColor = (Color)dictionary[GetResourceKey(122676)];
                }

                #endregion

                #region Stop Button Released Disabled Background

                if (dictionary[GetResourceKey(122832)] != null)
                {
                    BtnStopReleasedDisabledBackgroundColor = (Color) dictionary[GetResourceKey(122832)];
                }

                #endregion

                #region Stop Button Released Disabled Border

                if (dictionary[GetResourceKey(122990)] != null)
                {
                    BtnStopReleasedDisabledBorderColor = (Color)dictionary[GetResourceKey(122990)];
                }

                #endregion

                #region Btn Start Pressed Background

                // The start button repeats the stop button's ten-color layout with its own keys.
                // Changing a stop key never affects a start property, and changing a start key
                // never affects a stop property.
                if (dictionary[GetResourceKey(123132)] != null)
                {
                    BtnStartPressedBackgroundColor = (Color) dictionary[GetResourceKey(123132)];
                }

                #endregion

                #region Btn Start Pressed MouseOver Background

                if (dictionary[GetResourceKey(123284)] != null)
                {
                    BtnStartPressedMouseOverBackgroundColor =
                        (Color) dictionary[GetResourceKey(123284)];
                }

                #endregion

                #region Btn Start Pressed Border Color

                if (dictionary[GetResourceKey(123428)] != null)
                {
                    BtnStartPressedBorderColor = (Color) dictionary[GetResourceKey(123428)];
                }

                #endregion

                #region Btn Start Released Background

                if (dictionary[GetResourceKey(123556)] != null)
                {
                    BtnStartReleasedBackgroundColor = (Color) dictionary[GetResourceKey(123556)];
                }

                #endregion

                #region Btn Start Released MouseOver Background

                if (dictionary[GetResourceKey(123712)] != null)
                {
                    BtnStartReleasedMouseOverBackgroundColor =
                        (Color)dictionary[GetResourceKey(123712)];
                }
                #endregion

                #region Btn Start Released Border Color

                if (dictionary[GetResourceKey(123860)] != null)
                {
                    BtnStartReleasedBorderColor = (Color)dictionary[GetResourceKey(123860)];
                }
                #endregion

                #region Btn Start Pressed Disabled Background

                // The start button's disabled background and border colors for both pressed and
                // released states follow. They are independent of the enabled colors read just
                // above.
                if (dictionary[GetResourceKey(124004)] != null)
                {
                    BtnStartPressedDisabledBackgroundColor = (Color) dictionary[GetResourceKey(124004)];
                }

                #endregion

                #region Btn Start Pressed Disabled Border

                if (dictionary[GetResourceKey(124162)] != null)
                {
                    BtnStartPressedDisabledBorderColor = (Color)dictionary[GetResourceKey(124162)];
                }

                #endregion

                #region Btn Start Released Disabled Background

                if (dictionary[GetResourceKey(124322)] != null)
                {
                    BtnStartReleasedDisabledBackgroundColor = (Color) dictionary[GetResourceKey(124322)];
                }

                #endregion

                #region Btn Start Released Disabled Border

                if (dictionary[GetResourceKey(124484)] != null)
                {
                    BtnStartReleasedDisabledBorderColor = (Color) dictionary[GetResourceKey(124484)];
                }

                #endregion

                // This logo background key is handled with the same test-then-unbox step as every
                // other block, even though it has no region around it.
                if (dictionary[GetResourceKey(124606)] != null)
                {
                    LogoBackgroundColor = (Color) dictionary[GetResourceKey(124606)];

                }

                #region Logo Font Color

                // The logo font and polyline colors follow. Together with the background, that
                // makes three logo colors, each optional per dictionary.
                if (dictionary[GetResourceKey(124684)] != null)
                {
                    LogoFontColor = (Color) dictionary[GetResourceKey(124684)];
                }

                #endregion

                #region Logo Poly Line Color

                if (dictionary[GetResourceKey(124758)] != null)
                {
                    LogoPolylineColor = (Color) dictionary[GetResourceKey(124758)];
                }

                #endregion

                #region Font Color

                // FontColor and DisabledFontColor are the general text colors. The axis font
                // colors below come from separate keys, so they do not follow these automatically.
                if (dictionary[GetResourceKey(124824)] != null)
                {
                    FontColor = (Color)dictionary[GetResourceKey(124824)];
                }

                #endregion

                #region Disabled Font Color

                if (dictionary[GetResourceKey(124890)] != null)
                {
                    DisabledFontColor =
                        (Color) dictionary[GetResourceKey(124890)];
                }

                #endregion

                #region Axis Font Color

                // Axis text has three independent states: normal, disabled and read-only. Each is
                // read from its own key.
                if (dictionary[GetResourceKey(124964)] != null)
                {
                    AxisFontColor =
                        (Color)dictionary[GetResourceKey(124964)];
                }
                
                #endregion

                #region Axis Disabled Font Color

                if (dictionary[GetResourceKey(125046)] != null)
                {
                    AxisDisabledFontColor =
                        (Color) dictionary[GetResourceKey(125046)];
                }

                #endregion

                #region Axis Read-only Font Color

                if (dictionary[GetResourceKey(125144)] != null)
                {
                    AxisReadonlyFontColor = (Color)dictionary[GetResourceKey(125144)];
                }

                #endregion

                #region Tab Control Header Mouse Over Color

                // The tab colors cover the header mouse-over, the header and the border, each read
                // from its own key.
                if (dictionary[GetResourceKey(125260)] != null)
                {
                    TabControlHeaderMouseOverColor = (Color)dictionary[GetResourceKey(125260)];
                }

                #endregion

                #region Tab Control Header Color

                if (dictionary[GetResourceKey(125376)] != null)
                {
                    TabControlHeaderColor = (Color)dictionary[GetResourceKey(125376)];
                }

                #endregion

                #region Tab Border Color

                // This is the last key checked for each dictionary. The loop then moves to the
                // next merged dictionary. The method returns nothing; its only effect is the
                // property assignments made along the way.
                if (dictionary[GetResourceKey(125460)] != null)
                {
                    TabBorderColor = (Color)dictionary[GetResourceKey(125460)];
                }

                #endregion
            }

        }
    }
}
