/*
 * Pairs each stop-button color setting with a hex-string twin, so an editor bound to either one
 * sees the other follow. Setting a Color stores it, writes its converted string into the twin
 * through the public setter, calls OnColorChanged with the Color property's name, then raises its
 * own change notification. Setting a hex string stores the text and, only when TryParseColor
 * accepts it, pushes the parsed Color through the Color setter. The inequality guards in both
 * setters end this mutual assignment once a value repeats. The fields, colorConverter,
 * TryParseColor and OnColorChanged live in other parts of this partial class.
 */
using System.Windows.Media;
using GalaSoft.MvvmLight;

namespace Ui.ViewModels
{
    public partial class ColorSetupViewModel : ViewModelBase
    {
        #region Properties
        public Color BtnStopPressedBackgroundColor
        {
            get { return btnStopPressedBackgroundColor; }
            set
            {
                // The parsed color normally equals the stored one, so this check returns without
                // work and the cycle stops. Removing it from either setter in a pair would let the
                // two setters call each other without end.
                if (btnStopPressedBackgroundColor != value)
                {
                    btnStopPressedBackgroundColor = value;
                    // Goes through the property rather than the field, so the hex twin raises its
                    // own notification and bindings to the text refresh too.
                    BtnStopPressedBackgroundColorHex = colorConverter.ConvertToString(value);
                    // By this point the hex twin is already updated, so code reached from
                    // OnColorChanged sees both representations consistent.
                    OnColorChanged("BtnStopPressedBackgroundColor");

                    RaisePropertyChanged("BtnStopPressedBackgroundColor");
                }
            }
        }

        public string BtnStopPressedMouseOverBackgroundColorHex
        {
            get { return btnStopPressedMouseOverBackgroundColorHex; }
            set
            {
                if (btnStopPressedMouseOverBackgroundColorHex != value)
                {
                    btnStopPressedMouseOverBackgroundColorHex = value;

                    // The default(Color) start value only satisfies the out parameter; it is never
                    // assigned when parsing fails.
                    Color color = default(Color);
                    // When TryParseColor returns false, the text stays stored and notified but the
                    // Color keeps its old value. The two properties can then disagree until valid
                    // text is entered.
                    if (TryParseColor(value, out color))
                        BtnStopPressedMouseOverBackgroundColor = color;

                    // Raised after any Color update, so listeners on the Color property are
                    // notified before listeners on the text.
                    RaisePropertyChanged("BtnStopPressedMouseOverBackgroundColorHex");
                }
            }
        }

        /// <summary>
        /// Backs the mouse-over state of the pressed stop button; follows the same set order as the
        /// other Color properties here.
        /// </summary>
        public Color BtnStopPressedMouseOverBackgroundColor
        {
            get { return btnStopPressedMouseOverBackgroundColor; }
            set
            {
                if (btnStopPressedMouseOverBackgroundColor != value)
                {
                    btnStopPressedMouseOverBackgroundColor = value;
                    // The converted string re-enters the hex setter above, whose parse lands back
                    // here and is stopped by the inequality check.
                    BtnStopPressedMouseOverBackgroundColorHex = colorConverter.ConvertToString(value);
                    OnColorChanged("BtnStopPressedMouseOverBackgroundColor");

                    RaisePropertyChanged("BtnStopPressedMouseOverBackgroundColor");
                }
            }
        }

        /// <summary>
        /// Text entry point for the pressed border color; same parse-then-store rule as the other
        /// hex properties.
        /// </summary>
        public string BtnStopPressedBorderColorHex
        {
            get { return btnStopPressedBorderColorHex; }
            set
            {
                if (btnStopPressedBorderColorHex != value)
                {
                    btnStopPressedBorderColorHex = value;

                    Color color = default(Color);
                    if (TryParseColor(value, out color))
                        BtnStopPressedBorderColor = color;

                    RaisePropertyChanged("BtnStopPressedBorderColorHex");
                }
            }
        }

        public Color BtnStopPressedBorderColor
        {
            get { return btnStopPressedBorderColor; }
            set
            {
                if (btnStopPressedBorderColor != value)
                {
                    btnStopPressedBorderColor = value;
                    // Keeps the border text in step so a picker change also rewrites the hex
                    // field.
                    BtnStopPressedBorderColorHex = colorConverter.ConvertToString(value);
                    OnColorChanged("BtnStopPressedBorderColor");
                    
                    RaisePropertyChanged("BtnStopPressedBorderColor");
                }
            }
        }

        /// <summary>
        /// Invalid text for the released background is still kept as typed; only parsable text
        /// moves the color.
        /// </summary>
        public string BtnStopReleasedBackgroundColorHex
        {
            get { return btnStopReleasedBackgroundColorHex; }
            set
            {
                if (btnStopReleasedBackgroundColorHex != value)
                {
                    btnStopReleasedBackgroundColorHex = value;

                    Color color = default(Color);
                    if (TryParseColor(value, out color))
                        BtnStopReleasedBackgroundColor = color;

                    RaisePropertyChanged("BtnStopReleasedBackgroundColorHex");
                }
            }
        }

        public Color BtnStopReleasedBackgroundColor
        {
            get { return btnStopReleasedBackgroundColor; }
            set
            {
                if (btnStopReleasedBackgroundColor != value)
                {
                    btnStopReleasedBackgroundColor = value;
                    // Writing the hex twin first means its notification fires before
                    // OnColorChanged and before this property's own notification.
                    BtnStopReleasedBackgroundColorHex = colorConverter.ConvertToString(value);
                    OnColorChanged("BtnStopReleasedBackgroundColor");

                    RaisePropertyChanged("BtnStopReleasedBackgroundColor");
                }
            }
        }

        /// <summary>
        /// Hex twin of the released mouse-over background, synchronised the same way.
        /// </summary>
        public string BtnStopReleasedMouseOverBackgroundColorHex
        {
            get { return btnStopReleasedMouseOverBackgroundColorHex; }
            set
            {
                if (btnStopReleasedMouseOverBackgroundColorHex != value)
                {
                    btnStopReleasedMouseOverBackgroundColorHex = value;

                    Color color = default(Color);
                    if (TryParseColor(value, out color))
                        BtnStopReleasedMouseOverBackgroundColor = color;

                    RaisePropertyChanged("BtnStopReleasedMouseOverBackgroundColorHex");
                }
            }
        }

        public Color BtnStopReleasedMouseOverBackgroundColor
        {
            get { return btnStopReleasedMouseOverBackgroundColor; }
            set
            {
                if (btnStopReleasedMouseOverBackgroundColor != value)
                {
                    btnStopReleasedMouseOverBackgroundColor = value;
                    // Routes through the hex setter so both bindings refresh; the loop back ends
                    // at the guard above.
                    BtnStopReleasedMouseOverBackgroundColorHex = colorConverter.ConvertToString(value);
                    OnColorChanged("BtnStopReleasedMouseOverBackgroundColor");

                    RaisePropertyChanged("BtnStopReleasedMouseOverBackgroundColor");
                }
            }
        }

        /// <summary>
        /// Hex twin of the released border color; unparsable text leaves BtnStopReleasedBorderColor
        /// as it was.
        /// </summary>
        public string BtnStopReleasedBorderColorHex
        {
            get { return btnStopReleasedBorderColorHex; }
            set
            {
                if (btnStopReleasedBorderColorHex != value)
                {
                    btnStopReleasedBorderColorHex = value;

                    Color color = default(Color);
                    if (TryParseColor(value, out color))
                        BtnStopReleasedBorderColor = color;

                    RaisePropertyChanged("BtnStopReleasedBorderColorHex");
                }
            }
        }

        public Color BtnStopReleasedBorderColor
        {
            get { return btnStopReleasedBorderColor; }
            set
            {
                if (btnStopReleasedBorderColor != value)
                {
                    btnStopReleasedBorderColor = value;
                    // Same ordering as the other Color setters: text sync, then OnColorChanged,
                    // then this notification.
                    BtnStopReleasedBorderColorHex = colorConverter.ConvertToString(value);
                    OnColorChanged("BtnStopReleasedBorderColor");

                    RaisePropertyChanged("BtnStopReleasedBorderColor");
                }
            }
        }

        /// <summary>
        /// Hex twin of the pressed disabled background, following the same parse-then-store rule.
        /// </summary>
        public string BtnStopPressedDisabledBackgroundColorHex
        {
            get { return btnStopPressedDisabledBackgroundColorHex; }
            set
            {
                if (btnStopPressedDisabledBackgroundColorHex != value)
                {
                    btnStopPressedDisabledBackgroundColorHex = value;

                    Color color = default(Color);
                    if (TryParseColor(value, out color))
                        BtnStopPressedDisabledBackgroundColor = color;

                    RaisePropertyChanged("BtnStopPressedDisabledBackgroundColorHex");
                }
            }
        }

        public Color BtnStopPressedDisabledBackgroundColor
        {
            get { return btnStopPressedDisabledBackgroundColor; }
            set
            {
                if (btnStopPressedDisabledBackgroundColor != value)
                {
                    btnStopPressedDisabledBackgroundColor = value;
                    // Last pair in this set; identical round trip through the hex setter, ended by
                    // the inequality guard.
                    BtnStopPressedDisabledBackgroundColorHex = colorConverter.ConvertToString(value);
                    OnColorChanged("BtnStopPressedDisabledBackgroundColor");
                    
                    RaisePropertyChanged("BtnStopPressedDisabledBackgroundColor");
                }
            }
        }
        
        #endregion Properties
    }
}
