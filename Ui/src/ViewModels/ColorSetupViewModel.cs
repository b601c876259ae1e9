/*
 * Holds two forms of every theme colour, a text form and a System.Windows.Media.Color, and keeps
 * each pair in step through their property setters. Setting a hex property stores the text and, if
 * TryParseColor succeeds, passes the parsed colour to the matching Color property. Setting a Color
 * property converts it back to text with the shared ColorConverter and writes it through the hex
 * property. An equality check at the top of every setter ends this round trip once both sides
 * agree. The constructor stores the visual state, theme manager and controls services, then calls
 * InitColorSchemes and InitCommands in that order.
 */
namespace Ui.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Input;
    using System.Windows.Media;

    using Common.Themes;

    using GalaSoft.MvvmLight;


    using Ui.Core;

    using Colors = System.Windows.Media.Colors;
    using Rectangle = System.Windows.Shapes.Rectangle;

    public partial class ColorSetupViewModel : ViewModelBase
    {
        #region Variables

        /// <summary>
        /// Text form of the primary background, as typed or as produced by colorConverter. It can
        /// differ from primaryBackgroundColor while it holds text that TryParseColor rejects.
        /// </summary>
        private string primaryBackgroundColorHex;

        /// <summary>
        /// Parsed form of the primary background. Each string/Color pair below follows the same
        /// pattern and is written only through its property, so that both forms and their change
        /// events stay together.
        /// </summary>
        private Color primaryBackgroundColor;

        /// <summary>
        /// This field and its property are named without the word Color, unlike most pairs. The
        /// change notification string in the property uses that exact name.
        /// </summary>
        private string secondaryBackgroundHex;

        private Color secondaryBackgroundColor;

        private string disabledPrimaryBackgroundColorHex;

        private Color disabledPrimaryBackgroundColor;

        private string disabledSecondaryBackgroundColorHex;

        private Color disabledSecondaryBackgroundColor;

        private string marginBackgroundColorHex;

        private Color marginBackgroundColor;

        private string primaryForegroundColorHex;

        private Color primaryForegroundColor;

        private string secondaryForegroundColorHex;

        private Color secondaryForegroundColor;

        private string disabledPrimaryForegroundColorHex;

        private Color disabledPrimaryForegroundColor;

        private string disabledSecondaryForegroundColorHex;

        private Color disabledSecondaryForegroundColor;

        private string primaryBorderColorHex;

        private Color primaryBorderColor;

        private string secondaryBorderColorHex;

        private Color secondaryBorderColor;

        private string disabledPrimaryBorderColorHex;

        private Color disabledPrimaryBorderColor;

        private string disabledSecondaryBorderColorHex;

        private Color disabledSecondaryBorderColor;

        private string primaryMouseOverColorHex;

        private Color primaryMouseOverColor;

        private string secondaryMouseOverColorHex;

        private Color secondaryMouseOverColor;

        private string buttonMouseOverColorHex;

        private Color buttonMouseOverColor;

        private string primarySelectedBackgroundColorHex;

        private Color primarySelectedBackgroundColor;

        private string secondarySelectedBackgroundColorHex;

        private Color secondarySelectedBackgroundColor;

        private string primarySelectedForegroundColorHex;

        private Color primarySelectedForegroundColor;

        private string secondarySelectedForegroundColorHex;

        private Color secondarySelectedForegroundColor;

        private string primarySelectedBorderColorHex;

        private Color primarySelectedBorderColor;

        private string secondarySelectedBorderColorHex;

        private Color secondarySelectedBorderColor;

        private string borderColorHex;

        private Color borderColor;

        private string toggleButtonBorderColorHex;

        private Color toggleButtonBorderColor;

        private string scrollBarColorHex;

        private Color scrollBarColor;

        private string scrollBarMouseDownColorHex;

        private Color scrollBarMouseDownColor;

        private string scrollBarMouseOverColorHex;

        private Color scrollBarMouseOverColor;

        private string windowBackgroundHex;

        private Color windowBackgroundColor;

        private string windowBorderBackgroundColorHex;

        private Color windowBorderBackgroundColor;

        private string windowTitleAreaColorHex;

        private Color windowTitleAreaColor;

        private string startLoadingPageProgressBarBackgroundColorHex;

        private Color startLoadingPageProgressBarBackgroundColor;

        private string startLoadingPageProgressBarForegroundColorHex;

        private Color startLoadingPageProgressBarForegroundColor;

        private string startLoadingPageProgressBarBorderColorHex;

        private Color startLoadingPageProgressBarBorderColor;

        private string mainPageSignalButtonBackgroundColorHex;

        private Color mainPageSignalButtonBackgroundColor;

        private string mainPageSignalButtonForegroundColorHex;

        private Color mainPageSignalButtonForegroundColor;

        private string mainPageSignalButtonBorderColorHex;

        private Color mainPageSignalButtonBorderColor;

        private string mainPageSignalButtonMouseOverBackgroundColorHex;

        private Color mainPageSignalButtonMouseOverBackgroundColor;

        private string mainPageSignalButtonDisabledBackgroundColorHex;

        private Color mainPageSignalButtonDisabledBackgroundColor;

        private string mainPageSignalButtonDisabledForegroundColorHex;

        private Color mainPageSignalButtonDisabledForegroundColor;

        private string chartBackgroundColorHex;

        private Color chartBackgroundColor;

        private string collapseChannelColorHex;

        private Color collapseChannelColor;

        private string decreaseLineColorHex;

        private Color decreaseLineColor;

        private string highestLineColorHex;

        private Color highestLineColor;

        private string intensityLineColorHex;

        private Color intensityLineColor;

        private string lowestLineColorHex;

        private Color lowestLineColor;

        private string maxLineColorHex;

        private Color maxLineColor;

        private string minLineColorHex;

        private Color minLineColor;

        private string panColorHex;

        private Color panColor;

        private string regulationColorHex;

        private Color regulationColor;

        private string resetChannelColorHex;

        private Color resetChannelColor;

        private string sourceLineColorHex;

        private Color sourceLineColor;

        private string vehicleLineColorHex;

        private Color vehicleLineColor;

        private string xAxisLineColorHex;

        private Color xAxisLineColor;

        private string labelTextColorHex;

        private Color labelTextColor;

        private string crossHairColorHex;

        private Color crossHairColor;

        private string crossHairLabelHorFgColorHex;

        private Color crossHairLabelHorFgColor;

        private string crossHairLabelHorBgColorHex;

        private Color crossHairLabelHorBgColor;

        private string crossHairLabelVerBgColorHex;

        private Color crossHairLabelVerBgColor;

        private string crossHairLabelVerFgColorHex;

        private Color crossHairLabelVerFgColor;

        private string crossHairLabelVerValuesColorHex;

        private Color crossHairLabelVerValuesColor;

        private string variableChartColorHex;

        private Color variableChartColor;

        private string variableChartAK25AreaColorHex;

        private Color variableChartAK25AreaColor;

        private string variableChartAK30AreaColorHex;

        private Color variableChartAK30AreaColor;

        private string variableChartAK35AreaColorHex;

        private Color variableChartAK35AreaColor;

        private string variableChartAK40AreaColorHex;

        private Color variableChartAK40AreaColor;

        private string buttonBackgroundColorHex;

        private Color buttonBackgroundColor;

        private string buttonForegroundColorHex;

        private Color buttonForegroundColor;

        private string buttonBorderColorHex;

        private Color buttonBorderColor;

        private string dataGridBackgroundColorHex;

        private Color dataGridBackgroundColor;

        private string dataGridForegroundColorHex;

        private Color dataGridForegroundColor;

        private string dataGridMouseOverBackgroundColorHex;

        private Color dataGridMouseOverBackgroundColor;

        private string dataGridMouseOverForegroundColorHex;

        private Color dataGridMouseOverForegroundColor;

        private string dataGridSelectedCellsBackgroundColorHex;

        private Color dataGridSelectedCellsBackgroundColor;

        private string dataGridSelectedCellsForegroundColorHex;

        private Color dataGridSelectedCellsForegroundColor;

        private string dataGridHeaderBackgroundColorHex;

        private Color dataGridHeaderBackgroundColor;

        private string dataGridHeaderForegroundColorHex;

        private Color dataGridHeaderForegroundColor;

        private string menuBackgroundColorHex;

        private Color menuBackgroundColor;

        private string menuFlyoutBackgroundColorHex;

        private Color menuFlyoutBackgroundColor;

        private string badLoadingProcessColorHex;

        private Color badLoadingProcessColor;

        private string goodLoadingProcessColorHex;

        private Color goodLoadingProcessColor;

        private string neutralLoadingProcessColorHex;

        private Color neutralLoadingProcessColor;

        private string textBoxBackgroundColorHex;

        private Color textBoxBackgroundColor;

        private string textBoxForegroundColorHex;

        private Color textBoxForegroundColor;

        private string textBoxBorderColorHex;

        private Color textBoxBorderColor;

        private string textBoxSelectionColorHex;

        private Color textBoxSelectionColor;

        /// <summary>
        /// The text form of this colour is declared further down, as
        /// btnStopPressedBackgroundColorHex, and not in the usual place just above it.
        /// </summary>
        private Color btnStopPressedBackgroundColor;

        private string btnStopPressedMouseOverBackgroundColorHex;

        private Color btnStopPressedMouseOverBackgroundColor;

        private string btnStopPressedBorderColorHex;

        private Color btnStopPressedBorderColor;

        private string btnStopReleasedBackgroundColorHex;

        private Color btnStopReleasedBackgroundColor;

        private string btnStopReleasedMouseOverBackgroundColorHex;

        private Color btnStopReleasedMouseOverBackgroundColor;

        private string btnStopReleasedBorderColorHex;

        private Color btnStopReleasedBorderColor;

        private string btnStopPressedDisabledBackgroundColorHex;

        private Color btnStopPressedDisabledBackgroundColor;

        private string btnStopPressedDisabledBorderColorHex;

        private Color btnStopPressedDisabledBorderColor;

        private string btnStopReleasedDisabledBackgroundColorHex;

        private Color btnStopReleasedDisabledBackgroundColor;

        private string btnStopReleasedDisabledBorderColorHex;

        private Color btnStopReleasedDisabledBorderColor;

        private string btnStartPressedBackgroundColorHex;

        private Color btnStartPressedBackgroundColor;

        private string btnStartPressedMouseOverBackgroundColorHex;

        private Color btnStartPressedMouseOverBackgroundColor;

        private string btnStartPressedBorderColorHex;

        private Color btnStartPressedBorderColor;

        private string btnStartReleasedBackgroundColorHex;

        private Color btnStartReleasedBackgroundColor;

        private string btnStartReleasedMouseOverBackgroundColorHex;

        private Color btnStartReleasedMouseOverBackgroundColor;

        private string btnStartReleasedBorderColorHex;

        private Color btnStartReleasedBorderColor;

        private string btnStartPressedDisabledBackgroundColorHex;

        private Color btnStartPressedDisabledBackgroundColor;

        private string btnStartPressedDisabledBorderColorHex;

        private Color btnStartPressedDisabledBorderColor;

        private string btnStartReleasedDisabledBackgroundColorHex;

        private Color btnStartReleasedDisabledBackgroundColor;

        private string btnStartReleasedDisabledBorderColorHex;

        private Color btnStartReleasedDisabledBorderColor;

        private string logoBackgroundColorHex;

        private Color logoBackgroundColor;

        private string logoFontColorHex;

        private Color logoFontColor;

        private string logoPolylineColorHex;

        private Color logoPolylineColor;

        private string fontColorHex;

        private Color fontColor;

        private string disabledFontColorHex;

        private Color disabledFontColor;

        private string axisFontColorHex;

        private Color axisFontColor;

        private string axisDisabledFontColorHex;

        private Color axisDisabledFontColor;

        private string axisReadonlyFontColorHex;

        private Color axisReadonlyFontColor;

        private string tabControlHeaderMouseOverColorHex;

        private Color tabControlHeaderMouseOverColor;

        private string tabControlHeaderColorHex;

        private Color tabControlHeaderColor;

        private string tabBorderColorHex;

        private Color tabBorderColor;

        /// <summary>
        /// The command fields start as null and keep that value until something assigns them.
        /// </summary>
        private ICommand windowLoadedCommand;

        private ICommand windowClosingCommand;

        private ICommand saveColorsToFileCommand;

        private ICommand loadColorsFromFileCommand;

        private string tertiaryBackgroundColorHex;

        private Color tertiaryBackgroundColor;

        private string scrollBarThumbBackgroundColorHex;

        private Color scrollBarThumbBackgroundColor;

        private string glowEffectColorHex;

        private Color glowEffectColor;

        private string highlightColorHex;

        private Color highlightColor;

        private string disabledButtonBackgroundColorHex;

        private Color disabledButtonBackgroundColor;

        private string buttonDownBackgroundColorHex;

        private Color buttonDownBackgroundColor;

        private string buttonDownBorderColorHex;

        private Color buttonDownBorderColor;

        private string buttonDownMouseOverBorderColorHex;

        private Color buttonDownMouseOverBorderColor;

        private string buttonDownDisabledBorderColorHex;

        private Color buttonDownDisabledBorderColor;

        private string buttonDisabledLedTriggerColorHex;

        private Color buttonDisabledLedTriggerColor;

        private string groupBoxBorderColorHex;

        private Color groupBoxBorderColor;

        private string alternateBorderColorHex;

        private Color alternateBorderColor;

        private string alternateLightBorderColorHex;

        private Color alternateLightBorderColor;

        private string groupBodyBackgroundColorHex;

        private Color groupBodyBackgroundColor;

        private string errorColorHex;

        private Color errorColor;

        private string warningIconColorHex;

        private Color warningIconColor;

        private string ledGreenColorHex;

        private Color ledGreenColor;

        private string ledGreenBorderColorHex;

        private Color ledGreenBorderColor;

        private string ledGreenOffColorHex;

        private Color ledGreenOffColor;

        private string greenGlowEffectColorHex;

        private Color greenGlowEffectColor;

        private string ledYellowColorHex;

        private Color ledYellowColor;

        private string ledYellowOffColorHex;

        private Color ledYellowOffColor;

        private string ledYellowBorderColorHex;

        private Color ledYellowBorderColor;

        private string yellowGlowEffectColorHex;

        private Color yellowGlowEffectColor;

        private string ledRedColorHex;

        private Color ledRedColor;

        private string ledRedBorderColorHex;

        private Color ledRedBorderColor;

        private string ledRedOffColorHex;

        private Color ledRedOffColor;

        private string redGlowEffectColorHex;

        private Color redGlowEffectColor;

        private string sliderLineColorHex;

        private Color sliderLineColor;

        private string toolTipBorderColorHex;

        private Color toolTipBorderColor;

        private string checkBoxBorderColorHex;

        private Color checkBoxBorderColor;

        private string menuItemMouseOverColorHex;

        private Color menuItemMouseOverColor;

        private string diagnosticScrollViewerColorHex;

        private Color diagnosticScrollViewerColor;

        private string selectedListItemColorHex;

        private Color selectedListItemColor;

        private string subMenuItemMouseOverColorHex;

        private Color subMenuItemMouseOverColor;

        private string btnOnOffPressedBackgroundColorHex;

        private Color btnOnOffPressedBackgroundColor;

        private string btnOnOffPressedMouseOverBackgroundColorHex;

        private Color btnOnOffPressedMouseOverBackgroundColor;

        private string btnOnOffPressedBorderColorHex;

        private Color btnOnOffPressedBorderColor;

        private string btnOnOffReleasedBackgroundColorHex;

        private Color btnOnOffReleasedBackgroundColor;

        private string btnOnOffReleasedMouseOverBackgroundColorHex;

        private Color btnOnOffReleasedMouseOverBackgroundColor;

        private string btnOnOffReleasedBorderColorHex;

        private Color btnOnOffReleasedBorderColor;

        private string btnOnOffPressedDisabledBackgroundColorHex;

        private Color btnOnOffPressedDisabledBackgroundColor;

        private string btnOnOffPressedDisabledBorderColorHex;

        private Color btnOnOffPressedDisabledBorderColor;

        private string btnOnOffReleasedDisabledBackgroundColorHex;

        private Color btnOnOffReleasedDisabledBackgroundColor;

        private string btnOnOffReleasedDisabledBorderColorHex;

        private Color btnOnOffReleasedDisabledBorderColor;

        private string btnOnOffIconOffColorHex;

        private Color btnOnOffIconOffColor;

        private string btnOnOffIconOnColorHex;

        private Color btnOnOffIconOnColor;

        /// <summary>
        /// Text partner of btnStopPressedBackgroundColor, declared here instead of beside it.
        /// </summary>
        private string btnStopPressedBackgroundColorHex;

        /// <summary>
        /// Shared by every Color setter to turn a colour into its text form. For an sRGB colour
        /// such as Colors.Red this gives "#FFFF0000": alpha first, then red, green and blue, each
        /// as two hex digits.
        /// </summary>
        private readonly ColorConverter colorConverter = new ColorConverter();

        /// <summary>
        /// Maps a string key to an array of strings. Its only use in this code is the
        /// InitColorSchemes call made by the constructor.
        /// </summary>
        private Dictionary<string, string[]> colorSchemes;

        /// <summary>
        /// The three service references are readonly, so they are fixed by the constructor for the
        /// lifetime of the view model.
        /// </summary>
        private readonly ClientVisualState clientVisualState;

        private readonly ThemeManager themeManager;

        /// <summary>
        /// Written with the full namespace, Ui.Core.PmControls, as in the constructor parameter.
        /// </summary>
        private readonly Ui.Core.PmControls pmControls;

        #endregion

        #region Constructor

        /// <summary>
        /// Edits the colours of the current theme; the colour dependencies and the view commands
        /// are set up here.
        /// </summary>
        public ColorSetupViewModel(ClientVisualState clientVisualState, ThemeManager themeManager, Ui.Core.PmControls pmControls)
        {
            // The services are stored before either Init call runs, so anything those calls read
            // from these fields is already set and not null.
            this.clientVisualState = clientVisualState;
            this.themeManager = themeManager;
            this.pmControls = pmControls;
            // InitColorSchemes runs before InitCommands. Keep this order if the commands come to
            // depend on the schemes being present.
            InitColorSchemes();
            InitCommands();
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// These command fields sit in the public-methods region but are private. They hold nothing
        /// until they are assigned.
        /// </summary>
        private ICommand saveCommand;
        
        private ICommand restoreCommand;

        private ICommand applySettingsCommand;

        private ICommand exampleCommand;
        #endregion
        #region Public Properties
        /// <summary>
        /// Text side of the primary background pair. A view can bind a text box here and a colour
        /// picker to PrimaryBackgroundColor, and an edit to either one updates the other.
        /// </summary>
        public string PrimaryBackgroundColorHex
        {
            get
            {
                return this.primaryBackgroundColorHex;
            }

            set
            {
                // Only overwritten when TryParseColor succeeds. On failure the default value is
                // never used.
                Color color = default(Color);

                // This check ends the mutual recursion. After the Color setter converts the colour
                // back to text and calls this setter again, an identical string makes it return
                // here. Example: "#FF102030" is stored and parsed, and the Color setter writes
                // "#FF102030" back, which returns at this line.
                if (this.primaryBackgroundColorHex == value)
                {
                    return;
                }

                // The text is stored even when it will not parse, so a half-typed value such as
                // "#FF10" stays visible to the binding instead of being reverted.
                this.primaryBackgroundColorHex = value;
                // Suppose TryParseColor turns "#102030" into an opaque colour. The Color setter
                // then writes back "#FF102030", which differs from the stored text, so this setter
                // runs again with the longer string. The stored text becomes "#FF102030", and the
                // parsed colour now equals the field, so the Color setter returns early.
                if (TryParseColor(value, out color))
                {
                    this.PrimaryBackgroundColor = color;
                }

                // Raised only after any nested Color update has finished. Listeners reading the
                // hex text therefore see the final, possibly normalised, string. In the "#102030"
                // case this event fires twice, the second time from the outer call.
                this.RaisePropertyChanged("PrimaryBackgroundColorHex");
            }
        }

        /// <summary>
        /// Colour side of the primary background pair. Assigning it also refreshes
        /// PrimaryBackgroundColorHex through that property's setter.
        /// </summary>
        public Color PrimaryBackgroundColor
        {
            get
            {
                return this.primaryBackgroundColor;
            }

            set
            {
                // Assigning the colour that is already stored does nothing. This is what stops the
                // Hex setter, when it re-parses the same text, from starting another conversion.
                if (this.primaryBackgroundColor == value)
                {
                    return;
                }

                // The field is updated before the hex text is written. When the Hex setter calls
                // back in, this setter then sees an equal colour and returns, which breaks the
                // loop.
                this.primaryBackgroundColor = value;
                // The new text goes through the property, not the field, so the hex change
                // notification fires and the hex field cannot fall out of step with the colour.
                this.PrimaryBackgroundColorHex = this.colorConverter.ConvertToString(value);
                // Notification for the colour is sent after the hex text has been refreshed, so a
                // handler reading both properties gets matching values.
                this.RaisePropertyChanged("PrimaryBackgroundColor");
                this.RaisePropertyChanged("PrimaryBackgroundColor");
            }
        }

        /// <summary>
        /// Text side of the secondary background pair. It has the same parse-then-forward behaviour
        /// as PrimaryBackgroundColorHex.
        /// </summary>
        public string SecondaryBackgroundHex
        {
            get
            {
                return this.secondaryBackgroundHex;
            }

            set
            {
                Color color = default(Color);

                if (this.secondaryBackgroundHex == value)
                {
                    return;
                }

                // The text is kept even when it does not parse, so SecondaryBackgroundColor keeps
                // its last valid value while the user is still typing.
                this.secondaryBackgroundHex = value;
                // On success this calls SecondaryBackgroundColor, which converts the colour back
                // and re-enters this setter. The equality check above ends that second pass once
                // the strings match.
                if (TryParseColor(value, out color))
                {
                    this.SecondaryBackgroundColor = color;
                }

                // The event name must stay exactly "SecondaryBackgroundHex", without Color, to
                // match the property name. Otherwise bindings to this property will not refresh.
                this.RaisePropertyChanged("SecondaryBackgroundHex");
            }
        }

        /// <summary>
        /// Colour side of the secondary background pair. It writes its text form through
        /// SecondaryBackgroundHex.
        /// </summary>
        public Color SecondaryBackgroundColor
        {
            get
            {
                return this.secondaryBackgroundColor;
            }

            set
            {
                // This setter compares with Equals, while the primary pair uses ==. In both,
                // returning on an equal colour is what ends the round trip between the two
                // properties.
                if (this.secondaryBackgroundColor.Equals(value))
                {
                    return;
                }

                this.secondaryBackgroundColor = value;
                // For example, a colour with A=255, R=0x10, G=0x20, B=0x30 becomes "#FF102030".
                // The Hex setter then stores that text and raises its own change event.
                this.SecondaryBackgroundHex = this.colorConverter.ConvertToString(value);
                // Raised after the text form is already in place, so listeners of either property
                // see consistent values.
                this.RaisePropertyChanged("SecondaryBackgroundColor");
                this.RaisePropertyChanged("SecondaryBackgroundColor");
            }
        }

        /// <summary>
        /// Text side of the disabled primary background pair. It uses the same parse, forward and
        /// notify sequence as the two pairs above.
        /// </summary>
        public string DisabledPrimaryBackgroundColorHex
        {
            get
            {
                return this.disabledPrimaryBackgroundColorHex;
            }

            set
            {
                // Overwritten only when parsing succeeds. Otherwise DisabledPrimaryBackgroundColor
                // keeps its previous value.
                Color color = default(Color);

                if (this.disabledPrimaryBackgroundColorHex == value)
                {
                    return;
                }

                this.disabledPrimaryBackgroundColorHex = value;
                // Forwarding to the Color property, not the field, is what makes that setter
                // refresh the hex text and raise its own event.
                if (TryParseColor(value, out color))
                {
                    this.DisabledPrimaryBackgroundColor = color;
                }

                // Fires after the nested Color update has finished, so the hex value that
                // listeners read is already final.
                this.RaisePropertyChanged("DisabledPrimaryBackgroundColorHex");
            }
        }

        #endregion
    }
}
