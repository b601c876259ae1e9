/*
 * Holds the Start button's colors for released, mouse-over, and disabled states as pairs of
 * properties: a Color and a hex string for each. Setting either side of a pair updates the other.
 * The Color setters write the converter's text back through the hex setter, call OnColorChanged,
 * and then raise their own notification. The hex setters push a color only when the text parses.
 * The equality check at the top of each setter is what ends these mutual updates.
 */
using System.Runtime.CompilerServices;
using GalaSoft.MvvmLight;

namespace Ui.ViewModels
{
  public partial class ColorSetupViewModel : ViewModelBase
  {
    #region Public Properties

    public System.Windows.Media.Color BtnStartReleasedBackgroundColor
    {
      // Each accessor in this file carries NoInlining, so the runtime keeps every getter and
      // setter as its own method call instead of folding it into callers.
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return btnStartReleasedBackgroundColor;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        // This check stops the round trip. When a hex setter assigns a parsed color here, the text
        // written below makes the hex setter parse that same color again, and that second
        // assignment returns at this line.
        if (btnStartReleasedBackgroundColor == value)
          return;
        btnStartReleasedBackgroundColor = value;
        // The hex counterpart is updated before OnColorChanged and this property's notification,
        // so by the time those run the text already matches the new color.
        BtnStartReleasedBackgroundColorHex = colorConverter.ConvertToString(value);
        // OnColorChanged receives the Color property's name, never the hex name, because only
        // Color setters call it.
        OnColorChanged(nameof(BtnStartReleasedBackgroundColor));
        RaisePropertyChanged(nameof(BtnStartReleasedBackgroundColor));
      }
    }

    public string BtnStartReleasedMouseOverBackgroundColorHex
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return btnStartReleasedMouseOverBackgroundColorHex;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        // Without this check, writing back the converter's own text would recurse through the
        // color setter until that setter's equality check stopped it.
        if (btnStartReleasedMouseOverBackgroundColorHex == value)
          return;
        // Unparseable text is still stored and announced, so a half-typed value stays visible
        // while the color keeps its last valid value.
        btnStartReleasedMouseOverBackgroundColorHex = value;
        System.Windows.Media.Color color = default(System.Windows.Media.Color);
        // Suppose text that parses to a new color is set. The color setter writes the converter's
        // text back into this property. If that text differs in format or case, this setter runs
        // once more, parses it to the same color, and the color setter returns at its equality
        // check.
        if (TryParseColor(value, out color))
          BtnStartReleasedMouseOverBackgroundColor = color;
        // This runs after any nested update, so when the converter's text differs from the typed
        // text, this notification can be raised twice: first for the converted text, then again
        // here.
        RaisePropertyChanged(nameof(BtnStartReleasedMouseOverBackgroundColorHex));
      }
    }

    public System.Windows.Media.Color BtnStartReleasedMouseOverBackgroundColor
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return btnStartReleasedMouseOverBackgroundColor;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        if (btnStartReleasedMouseOverBackgroundColor == value)
          return;
        btnStartReleasedMouseOverBackgroundColor = value;
        // After this line the hex field holds the converter's output, replacing whatever text was
        // typed.
        BtnStartReleasedMouseOverBackgroundColorHex = colorConverter.ConvertToString(value);
        OnColorChanged(nameof(BtnStartReleasedMouseOverBackgroundColor));
        RaisePropertyChanged(nameof(BtnStartReleasedMouseOverBackgroundColor));
      }
    }

    public string BtnStartReleasedBorderColorHex
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return btnStartReleasedBorderColorHex;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        if (btnStartReleasedBorderColorHex == value)
          return;
        btnStartReleasedBorderColorHex = value;
        System.Windows.Media.Color color = default(System.Windows.Media.Color);
        // A failed parse leaves BtnStartReleasedBorderColor untouched, and it raises no color
        // notification and no OnColorChanged call.
        if (TryParseColor(value, out color))
          BtnStartReleasedBorderColor = color;
        RaisePropertyChanged(nameof(BtnStartReleasedBorderColorHex));
      }
    }

    public System.Windows.Media.Color BtnStartReleasedBorderColor
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return btnStartReleasedBorderColor;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        if (btnStartReleasedBorderColor == value)
          return;
        btnStartReleasedBorderColor = value;
        // Called directly from code rather than from a binding, this line is the only path that
        // updates the border hex text for this state.
        BtnStartReleasedBorderColorHex = colorConverter.ConvertToString(value);
        OnColorChanged(nameof(BtnStartReleasedBorderColor));
        RaisePropertyChanged(nameof(BtnStartReleasedBorderColor));
      }
    }

    public string BtnStartPressedDisabledBackgroundColorHex
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return btnStartPressedDisabledBackgroundColorHex;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        // Setting the same string twice returns here and raises nothing, even if the string does
        // not parse.
        if (btnStartPressedDisabledBackgroundColorHex == value)
          return;
        btnStartPressedDisabledBackgroundColorHex = value;
        System.Windows.Media.Color color = default(System.Windows.Media.Color);
        if (TryParseColor(value, out color))
          BtnStartPressedDisabledBackgroundColor = color;
        RaisePropertyChanged(nameof(BtnStartPressedDisabledBackgroundColorHex));
      }
    }

    public System.Windows.Media.Color BtnStartPressedDisabledBackgroundColor
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return btnStartPressedDisabledBackgroundColor;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        if (btnStartPressedDisabledBackgroundColor == value)
          return;
        btnStartPressedDisabledBackgroundColor = value;
        // The pressed-disabled background follows the same order: first the hex text, then
        // OnColorChanged, then the Color notification.
        BtnStartPressedDisabledBackgroundColorHex = colorConverter.ConvertToString(value);
        OnColorChanged(nameof(BtnStartPressedDisabledBackgroundColor));
        RaisePropertyChanged(nameof(BtnStartPressedDisabledBackgroundColor));
      }
    }

    public string BtnStartPressedDisabledBorderColorHex
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return btnStartPressedDisabledBorderColorHex;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        if (btnStartPressedDisabledBorderColorHex == value)
          return;
        btnStartPressedDisabledBorderColorHex = value;
        System.Windows.Media.Color color = default(System.Windows.Media.Color);
        // Only a successful parse reaches the color setter, and assigning the color already held
        // returns there without calling OnColorChanged.
        if (TryParseColor(value, out color))
          BtnStartPressedDisabledBorderColor = color;
        RaisePropertyChanged(nameof(BtnStartPressedDisabledBorderColorHex));
      }
    }

    public System.Windows.Media.Color BtnStartPressedDisabledBorderColor
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return btnStartPressedDisabledBorderColor;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        if (btnStartPressedDisabledBorderColor == value)
          return;
        btnStartPressedDisabledBorderColor = value;
        // Assigning a color equal to the current one returns before this line, so the hex text is
        // not reformatted.
        BtnStartPressedDisabledBorderColorHex = colorConverter.ConvertToString(value);
        OnColorChanged(nameof(BtnStartPressedDisabledBorderColor));
        RaisePropertyChanged(nameof(BtnStartPressedDisabledBorderColor));
      }
    }

    public string BtnStartReleasedDisabledBackgroundColorHex
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return btnStartReleasedDisabledBackgroundColorHex;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        if (btnStartReleasedDisabledBackgroundColorHex == value)
          return;
        btnStartReleasedDisabledBackgroundColorHex = value;
        System.Windows.Media.Color color = default(System.Windows.Media.Color);
        // Text that parses to the color already held changes only the hex string, not the color.
        if (TryParseColor(value, out color))
          BtnStartReleasedDisabledBackgroundColor = color;
        RaisePropertyChanged(nameof(BtnStartReleasedDisabledBackgroundColorHex));
      }
    }

    public System.Windows.Media.Color BtnStartReleasedDisabledBackgroundColor
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return btnStartReleasedDisabledBackgroundColor;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        if (btnStartReleasedDisabledBackgroundColor == value)
          return;
        btnStartReleasedDisabledBackgroundColor = value;
        // Writing through the property, not the field, lets the hex setter's equality check skip
        // notification when the text is unchanged.
        BtnStartReleasedDisabledBackgroundColorHex = colorConverter.ConvertToString(value);
        OnColorChanged(nameof(BtnStartReleasedDisabledBackgroundColor));
        RaisePropertyChanged(nameof(BtnStartReleasedDisabledBackgroundColor));
      }
    }

    public string BtnStartReleasedDisabledBorderColorHex
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return btnStartReleasedDisabledBorderColorHex;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        if (btnStartReleasedDisabledBorderColorHex == value)
          return;
        btnStartReleasedDisabledBorderColorHex = value;
        System.Windows.Media.Color color = default(System.Windows.Media.Color);
        // The out variable is overwritten by TryParseColor, so its default initial value only
        // matters if that method leaves it unset.
        if (TryParseColor(value, out color))
          BtnStartReleasedDisabledBorderColor = color;
        RaisePropertyChanged(nameof(BtnStartReleasedDisabledBorderColorHex));
      }
    }

    public System.Windows.Media.Color BtnStartReleasedDisabledBorderColor
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return btnStartReleasedDisabledBorderColor;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        if (btnStartReleasedDisabledBorderColor == value)
          return;
        btnStartReleasedDisabledBorderColor = value;
        // This is the last pair in the file and uses the same write-back order as the others: hex
        // text, then OnColorChanged, then the Color notification.
        BtnStartReleasedDisabledBorderColorHex = colorConverter.ConvertToString(value);
        OnColorChanged(nameof(BtnStartReleasedDisabledBorderColor));
        RaisePropertyChanged(nameof(BtnStartReleasedDisabledBorderColor));
      }
    }

    #endregion
  }
}
