/*
 * Keeps pairs of background-related colors editable either as a `System.Windows.Media` `Color` or
 * as a text form, with each side of a pair kept in step with the other. A color setter stores the
 * value, formats it through `colorConverter` into the text property, then calls `OnColorChanged`
 * and raises its own change notification. A text setter stores the raw text and, when
 * `TryParseColor` accepts it, assigns the parsed value to the color property, which then formats
 * it back. Equality checks at the top of every setter stop the two setters from calling each other
 * endlessly.
 */
#pragma warning disable
namespace Ui.ViewModels
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using GalaSoft.MvvmLight;
    using Ui.ViewModels;
    using swab = global::System.Windows.Media;
    
    
    public partial class ColorSetupViewModel : global::GalaSoft.MvvmLight.ViewModelBase
    {
        
        /// <summary>
        /// Color side of the disabled primary background pair; it writes
        /// `DisabledPrimaryBackgroundColorHex` on every real change, so the text form follows the
        /// color.
        /// </summary>
        public swab::Color DisabledPrimaryBackgroundColor
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.disabledPrimaryBackgroundColor;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                // Returning on an equal value is what ends the mutual calls between this setter
                // and the text setter, and it also means `OnColorChanged` never fires for a value
                // that did not change.
                if ((this.disabledPrimaryBackgroundColor == value))
                {
                    return;
                }
                // The field must be stored before the text property is set: that setter parses the
                // text back and assigns the color again, and only because the field already holds
                // the value does that second assignment hit the equality check and return instead
                // of recursing.
                this.disabledPrimaryBackgroundColor = value;
                this.DisabledPrimaryBackgroundColorHex = ((string)(this.colorConverter.ConvertTo(value, typeof(string))));
                // By the time `OnColorChanged` runs, the text property has already been updated
                // and has raised its own notification, so handlers see both forms in agreement.
                this.OnColorChanged("DisabledPrimaryBackgroundColor");
                this.RaisePropertyChanged("DisabledPrimaryBackgroundColor");
            }
        }
        
        /// <summary>
        /// Text side of the disabled secondary background pair; it holds whatever was last
        /// assigned, even text that is not a valid color.
        /// </summary>
        public string DisabledSecondaryBackgroundColorHex
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.disabledSecondaryBackgroundColorHex;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                swab::Color color;
                if ((this.disabledSecondaryBackgroundColorHex == value))
                {
                    return;
                }
                // The raw text is stored before parsing, so text that fails to parse stays visible
                // while the color keeps its previous value and no color notification is raised.
                this.disabledSecondaryBackgroundColorHex = value;
                if (TryParseColor(value, out color))
                {
                    // Trace: text T parses to a new color C; the color setter stores C and sets
                    // this property to the converter's text F. If F differs from T, the nested
                    // call stores F, parses it back to C and returns at the color guard. The
                    // property ends as F, not as typed.
                    this.DisabledSecondaryBackgroundColor = color;
                }
                // When the nested call has already run, this notification is raised a second time
                // for the same property; the final value is the formatted text.
                this.RaisePropertyChanged("DisabledSecondaryBackgroundColorHex");
            }
        }
        
        /// <summary>
        /// Color side of the disabled secondary background pair, with the same store, format,
        /// notify order as the other color setters.
        /// </summary>
        public swab::Color DisabledSecondaryBackgroundColor
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.disabledSecondaryBackgroundColor;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                if ((this.disabledSecondaryBackgroundColor == value))
                {
                    return;
                }
                this.disabledSecondaryBackgroundColor = value;
                // Setting the text here re-enters the text setter above, which parses the text and
                // assigns this property again; the assignment returns at the equality check
                // because the field was already updated.
                this.DisabledSecondaryBackgroundColorHex = ((string)(this.colorConverter.ConvertTo(value, typeof(string))));
                this.OnColorChanged("DisabledSecondaryBackgroundColor");
                this.RaisePropertyChanged("DisabledSecondaryBackgroundColor");
            }
        }
        
        /// <summary>
        /// Text side of the tertiary background pair; invalid text is kept as typed and leaves
        /// `TertiaryBackgroundColor` unchanged.
        /// </summary>
        public string TertiaryBackgroundColorHex
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.tertiaryBackgroundColorHex;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                swab::Color color;
                if ((this.tertiaryBackgroundColorHex == value))
                {
                    return;
                }
                this.tertiaryBackgroundColorHex = value;
                // Only a successful parse reaches the color property; `OnColorChanged` is
                // therefore never triggered by unparseable text.
                if (TryParseColor(value, out color))
                {
                    this.TertiaryBackgroundColor = color;
                }
                this.RaisePropertyChanged("TertiaryBackgroundColorHex");
            }
        }
        
        /// <summary>
        /// Color side of the tertiary background pair; the only place in this pair that calls
        /// `OnColorChanged`.
        /// </summary>
        public swab::Color TertiaryBackgroundColor
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.tertiaryBackgroundColor;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                if ((this.tertiaryBackgroundColor == value))
                {
                    return;
                }
                this.tertiaryBackgroundColor = value;
                // The cast assumes `ConvertTo` returns a string for `typeof(string)`; the result
                // replaces any text previously typed for this pair.
                this.TertiaryBackgroundColorHex = ((string)(this.colorConverter.ConvertTo(value, typeof(string))));
                this.OnColorChanged("TertiaryBackgroundColor");
                this.RaisePropertyChanged("TertiaryBackgroundColor");
            }
        }
        
        /// <summary>
        /// Text side of the scroll bar thumb background pair.
        /// </summary>
        public string ScrollBarThumbBackgroundColorHex
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.scrollBarThumbBackgroundColorHex;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                swab::Color color;
                if ((this.scrollBarThumbBackgroundColorHex == value))
                {
                    return;
                }
                this.scrollBarThumbBackgroundColorHex = value;
                // If the text parses to the color already held, the color setter returns at once,
                // so the text stays exactly as typed and is not reformatted.
                if (TryParseColor(value, out color))
                {
                    this.ScrollBarThumbBackgroundColor = color;
                }
                this.RaisePropertyChanged("ScrollBarThumbBackgroundColorHex");
            }
        }
        
        /// <summary>
        /// Color side of the scroll bar thumb background pair; assigning it always rewrites
        /// `ScrollBarThumbBackgroundColorHex` with the converter's formatting when the value
        /// changes.
        /// </summary>
        public swab::Color ScrollBarThumbBackgroundColor
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.scrollBarThumbBackgroundColor;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                if ((this.scrollBarThumbBackgroundColor == value))
                {
                    return;
                }
                this.scrollBarThumbBackgroundColor = value;
                this.ScrollBarThumbBackgroundColorHex = ((string)(this.colorConverter.ConvertTo(value, typeof(string))));
                // The change is reported to `OnColorChanged` under the color property's name, not
                // the text property's name.
                this.OnColorChanged("ScrollBarThumbBackgroundColor");
                this.RaisePropertyChanged("ScrollBarThumbBackgroundColor");
            }
        }
        
        /// <summary>
        /// Text side of the glow effect color pair; it follows the same store, parse and forward
        /// steps as the other text setters.
        /// </summary>
        public string GlowEffectColorHex
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.glowEffectColorHex;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                swab::Color color;
                if ((this.glowEffectColorHex == value))
                {
                    return;
                }
                // Storing before parsing lets a partly entered value sit in the property until it
                // becomes parseable.
                this.glowEffectColorHex = value;
                if (TryParseColor(value, out color))
                {
                    this.GlowEffectColor = color;
                }
                this.RaisePropertyChanged("GlowEffectColorHex");
            }
        }
        
        /// <summary>
        /// Color side of the glow effect color pair.
        /// </summary>
        public swab::Color GlowEffectColor
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.glowEffectColor;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                if ((this.glowEffectColor == value))
                {
                    return;
                }
                this.glowEffectColor = value;
                // Writing the text property here raises `GlowEffectColorHex` before this setter
                // raises `GlowEffectColor`, so listeners receive the text notification first.
                this.GlowEffectColorHex = ((string)(this.colorConverter.ConvertTo(value, typeof(string))));
                this.OnColorChanged("GlowEffectColor");
                this.RaisePropertyChanged("GlowEffectColor");
            }
        }
        
        /// <summary>
        /// Text side of the highlight color pair.
        /// </summary>
        public string HighlightColorHex
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.highlightColorHex;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                swab::Color color;
                if ((this.highlightColorHex == value))
                {
                    return;
                }
                this.highlightColorHex = value;
                // A failed parse leaves `HighlightColor` as it was; no notification other than the
                // text change is raised.
                if (TryParseColor(value, out color))
                {
                    this.HighlightColor = color;
                }
                this.RaisePropertyChanged("HighlightColorHex");
            }
        }
        
        /// <summary>
        /// Color side of the highlight color pair, kept in step with `HighlightColorHex`.
        /// </summary>
        public swab::Color HighlightColor
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.highlightColor;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                if ((this.highlightColor == value))
                {
                    return;
                }
                this.highlightColor = value;
                // Re-entering the text setter is bounded: the round trip through the converter and
                // `TryParseColor` lands on the value already stored here.
                this.HighlightColorHex = ((string)(this.colorConverter.ConvertTo(value, typeof(string))));
                this.OnColorChanged("HighlightColor");
                this.RaisePropertyChanged("HighlightColor");
            }
        }
        
        /// <summary>
        /// Text side of the button background pair.
        /// </summary>
        public string ButtonBackgroundColorHex
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.buttonBackgroundColorHex;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                swab::Color color;
                if ((this.buttonBackgroundColorHex == value))
                {
                    return;
                }
                this.buttonBackgroundColorHex = value;
                // On success the parsed color goes through the public property rather than the
                // field, so formatting, `OnColorChanged` and notifications all happen.
                if (TryParseColor(value, out color))
                {
                    this.ButtonBackgroundColor = color;
                }
                this.RaisePropertyChanged("ButtonBackgroundColorHex");
            }
        }
        
        /// <summary>
        /// Color side of the button background pair, with the same ordering rules as every other
        /// color setter here.
        /// </summary>
        public swab::Color ButtonBackgroundColor
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.buttonBackgroundColor;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                if ((this.buttonBackgroundColor == value))
                {
                    return;
                }
                this.buttonBackgroundColor = value;
                // The field is already set at this point; moving this line above the field
                // assignment would let the text setter's round trip see a different color and
                // recurse.
                this.ButtonBackgroundColorHex = ((string)(this.colorConverter.ConvertTo(value, typeof(string))));
                this.OnColorChanged("ButtonBackgroundColor");
                this.RaisePropertyChanged("ButtonBackgroundColor");
            }
        }
    }
}
#pragma warning restore
