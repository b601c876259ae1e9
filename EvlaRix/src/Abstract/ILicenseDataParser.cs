/*
 * Contract for turning raw licence bytes into a parsed object.
 */
namespace EvlaRix.Abstract {
  public interface ILicenseDataParser {
    object Parse(byte[] data);
  }
}
