/*
 * Converts keyboard gestures to display text of the form "Mod+Mod+Key" and parses such text back,
 * using PMConstants.ShortcutKeysAvailable as the key-to-text table in both directions.
 * TranslateModifiers and TranslateKey build the text, and SetGestureFromText splits edited text on
 * "+", folding leading tokens into modifier flags through GetModifiers and AddModifier. A shared
 * StringBuilder, guarded by a lock, is reused for every translation.
 */
using Common.Helpers.Methods;
using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Input;
using Ui.Constants;

namespace Ui.Helpers
{
  internal static class GestureHelpers
  {
    /// <summary>
    /// Reused buffer; touched only inside the _syncObject lock in TranslateModifiers and cleared at
    /// the start of each call.
    /// </summary>
    private static StringBuilder sb;
    private static readonly object _syncObject;

    public static string TranslateKey(Key key)
    {
      string str = null;
      // Keys missing from the table give an empty string rather than null, so concatenating it
      // after the modifier text stays valid.
      return PMConstants.ShortcutKeysAvailable.TryGetValue(key, out str) ? str : string.Empty;
    }

    public static string TranslateModifiers(ModifierKeys modifiers)
    {
      bool lockTaken = false;
      try
      {
        // The lockTaken pattern ensures Monitor.Exit runs in finally only if the lock was actually
        // acquired.
        Monitor.Enter(GestureHelpers._syncObject, ref lockTaken);
        GestureHelpers.sb.Clear();
        // Modifiers are emitted in fixed order Ctrl, Alt, Shift, Windows, each ending in "+", e.g.
        // Control|Shift gives the Ctrl table text then "+Shift+", ready for the key text to be
        // appended.
        if (modifiers.HasFlag(ModifierKeys.Control))
        {
          string ctrlText;
          if (PMConstants.ShortcutKeysAvailable.TryGetValue(Key.LeftCtrl, out ctrlText))
          {
            GestureHelpers.sb.Append(ctrlText);
          }
          else
          {
            GestureHelpers.sb.Append(ModifierKeys.Control.ToString());
          }
          GestureHelpers.sb.Append("+");
        }
        if (modifiers.HasFlag(ModifierKeys.Alt))
        {
          GestureHelpers.sb.Append(ModifierKeys.Alt.ToString());
          GestureHelpers.sb.Append("+");
        }
        if (modifiers.HasFlag(ModifierKeys.Shift))
        {
          GestureHelpers.sb.Append(ModifierKeys.Shift.ToString());
          GestureHelpers.sb.Append("+");
        }
        if (modifiers.HasFlag(ModifierKeys.Windows))
        {
          string winText;
          if (PMConstants.ShortcutKeysAvailable.TryGetValue(Key.LWin, out winText))
            GestureHelpers.sb.Append(winText);
          else
            GestureHelpers.sb.Append(ModifierKeys.Windows.ToString());
          GestureHelpers.sb.Append("+");
        }
        return GestureHelpers.sb.ToString();
      }
      finally
      {
        if (lockTaken)
          Monitor.Exit(GestureHelpers._syncObject);
      }
    }

    /// <summary>
    /// Returns true only when the text resolves to a known key with consistent modifiers, whether
    /// or not the gesture changed; isInvalid is set only for a modifier-count mismatch.
    /// </summary>
    public static bool SetGestureFromText(object gestureInfoObject, out bool isInvalid, bool doubleKey = false)
    {
      Models.GestureInfo gestureInfo = (Models.GestureInfo) gestureInfoObject;
      isInvalid = false;
      if (gestureInfo == null)
        return false;
      // Empty text either resets the gesture to no key (doubleKey) or refills the text from the
      // current gesture; both paths return false.
      if (string.IsNullOrEmpty(gestureInfo.GestureToEdit))
      {
        if (doubleKey)
          gestureInfo.Gesture = new Models.AnyKeyGesture(Key.None, ModifierKeys.None, gestureInfo.Gesture.Type);
        else
          gestureInfo.GestureToEdit = GestureHelpers.TranslateModifiers(gestureInfo.Gesture.Modifiers) + GestureHelpers.TranslateKey(gestureInfo.Gesture.Key);
        return false;
      }
      string[] keysStr = gestureInfo.GestureToEdit.Split(new string[1]
      {
        "+"
      }, StringSplitOptions.RemoveEmptyEntries);
      if (keysStr.Length < 1)
        return false;
      ModifierKeys modifierKeys = ModifierKeys.None;
      if (keysStr.Length > 1)
      {
        modifierKeys = GestureHelpers.GetModifiers(keysStr);
        // The number of leading tokens must equal the bit count of the combined modifiers, so a
        // repeated modifier such as two Ctrl tokens, or a leading token that is not a modifier,
        // marks the text invalid.
        isInvalid = HelperMethods.GetSetBitCount((long) (int) modifierKeys) != keysStr.Length - 1;
      }
      else
      {
        isInvalid = keysStr[0].IndexOf('+') > -1;
      }
      if (isInvalid)
        return false;
      // The last token is the main key; when no table entry matches, FirstOrDefault yields
      // Key.None, which is rejected next.
      Key key1 = PMConstants.ShortcutKeysAvailable.Where(p => p.Value.Equals(keysStr[keysStr.Length - 1])).Select(p => p.Key).FirstOrDefault();
      if (key1 == Key.None)
        return false;
      // An unchanged gesture reports success without setting IsChanged.
      if (gestureInfo.Gesture.Key.Equals(key1) && gestureInfo.Gesture.Modifiers.Equals(modifierKeys))
        return true;
      gestureInfo.Gesture = new Models.AnyKeyGesture(key1, modifierKeys, gestureInfo.Gesture.Type);
      gestureInfo.IsChanged = true;
      return true;
    }

    /// <summary>
    /// A single token maps straight to its modifier; for longer arrays each token except the last
    /// is resolved recursively as a one-element array and OR-ed in.
    /// </summary>
    public static ModifierKeys GetModifiers(object keysObject)
    {
      string[] strArray = (string[]) keysObject;
      if (strArray == null)
        return ModifierKeys.None;
      int length = strArray.Length;
      ModifierKeys modifierKeys1 = ModifierKeys.None;
      if (length == 0)
        return modifierKeys1;
      if (length == 1)
      {
        Key key = PMConstants.ShortcutKeysAvailable.Where(p => p.Value.Equals(strArray[0])).Select(p => p.Key).FirstOrDefault();
        return GestureHelpers.AddModifier(modifierKeys1, key);
      }
      for (int index = 0; index < length - 1; ++index)
        modifierKeys1 |= GestureHelpers.GetModifiers(HelperMethods.SubArray<string>(strArray, index, 1));
      return modifierKeys1;
    }

    /// <summary>
    /// Left and right variants map to the same flag; a non-modifier key leaves modifiers unchanged.
    /// </summary>
    public static ModifierKeys AddModifier(ModifierKeys modifiers, Key key)
    {
      switch (key)
      {
        case Key.LeftAlt:
        case Key.RightAlt:
          modifiers |= ModifierKeys.Alt;
          break;
        case Key.LeftShift:
        case Key.RightShift:
          modifiers |= ModifierKeys.Shift;
          break;
        case Key.LeftCtrl:
        case Key.RightCtrl:
          modifiers |= ModifierKeys.Control;
          break;
        default:
          if (key != Key.LWin && key != Key.RWin)
            break;
          modifiers |= ModifierKeys.Windows;
          break;
      }
      return modifiers;
    }

    static GestureHelpers()
    {
      GestureHelpers.sb = new StringBuilder();
      GestureHelpers._syncObject = new object();
    }
  }
}
