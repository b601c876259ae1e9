/*
 * Returns the bound FrameworkElement itself or, when the converter parameter is a string, the
 * child that HelperMethods.GetChildByName finds under that name. A value that is not a
 * FrameworkElement, including null, yields null.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Data;

using Common.Helpers.Methods;

namespace Ui.Helpers
{
  public class BindingTargetConverter : IValueConverter
  {
    #region Public Methods

    [MethodImpl(MethodImplOptions.NoInlining)]
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      if (value == null)
      {
        return null;
      }

      if (!(value is FrameworkElement))
      {
        return null;
      }

      FrameworkElement dependencyObject = (FrameworkElement)value;

      if (parameter == null)
      {
        return dependencyObject;
      }

      object newObject = null;

      if (parameter is string)
      {
        string name = (string)parameter;

        newObject = HelperMethods.GetChildByName(dependencyObject, name);
      }

      // A non-string parameter, or a lookup that returns null, falls back to the element itself,
      // so the target still gets a usable object.
      return newObject ?? dependencyObject;
    }


    [MethodImpl(MethodImplOptions.NoInlining)]
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      return null;
    }

    #endregion
  }
}
