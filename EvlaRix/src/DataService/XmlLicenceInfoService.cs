/*
 * Loads the feature catalogue from an XML resource embedded in the assembly on a background task
 * and passes the deserialized SoftwareFeatures to a callback. The callback is kept in a shared
 * field and read only after loading, so the most recently supplied callback receives the result.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using Common.Configurations;
using EvlaRix.Abstract;
using EvlaRix.Model;

namespace EvlaRix.DataService {
  public class XmlLicenceInfoService : ILicenceInfoService {
    public void GetLicenceInfoAsync(Action<SoftwareFeatures> callback) {
      _callback = callback;
      Task.Factory.StartNew(GetInfoFromXml);
    }

    private void GetInfoFromXml() {
      SoftwareFeatures features;
      try {
        features = FromXml();
      }
      catch (Exception e) {
        Console.Error.WriteLine(e);
        // After a rethrow the callback is not called, and the exception stays on the Task that
        // StartNew created.
        throw;
      }

      _callback(features);
    }

    private SoftwareFeatures FromXml() {
      // The resource name is the assembly name followed by the resource path.
      return SerializationOperations<SoftwareFeatures>.DeserializeFromXMLString(GetStringFromFile(
          Assembly.GetExecutingAssembly().GetName().Name
          + ".Resources.RenbetecFeatures.xml"));
    }

    private static string GetStringFromFile(string filename) {
      string xmlString;
      using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(filename))
      using (var reader = new StreamReader(stream)) {
        xmlString = reader.ReadToEnd();
      }

      return xmlString;
    }

    private Action<SoftwareFeatures> _callback;
  }
}
