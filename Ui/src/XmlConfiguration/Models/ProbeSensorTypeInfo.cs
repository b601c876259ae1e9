/*
 * Holds a sensor type together with a display name; setting FriendlyName raises a property-change
 * notification through the MvvmLight ObservableObject Set helper.
 */
using GalaSoft.MvvmLight;
using Ui.Enumerations;

namespace Ui.XmlConfiguration.Models
{
  public class ProbeSensorTypeInfo : ObservableObject
  {
    private string m_sFriendlyName;

    public string FriendlyName
    {
      get { return m_sFriendlyName; }
      set { Set(nameof(FriendlyName), ref m_sFriendlyName, value); }
    }

    public ProbeSensorType SensorType { get; }
  }
}
