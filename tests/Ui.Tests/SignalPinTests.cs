using System.Xml.Linq;
using System.Xml.Serialization;
using Ui.IO.Models;
using Ui.Models;
using Ui.XmlConfiguration.Models;
using Xunit;

namespace Ui.Tests
{
    /// <summary>
    /// A pin picked in the settings (Pinouts, Motors, Oxyfuel and Plasma pages) is set as the
    /// signal's MappedPin; Apply writes each device pin through the signal's own WriteXml
    /// (XmlConfig's CreatePinElement). The reader, XmlConfig.GetSignal, can't be tested here:
    /// XmlConfig's LocalizationManager field and the ClientConfig it reads the units from hold WPF
    /// types, which Mono can't load.
    /// </summary>
    public class SignalPinTests
    {
        private static XElement Written(SignalDescriptor signal)
        {
            var document = new XDocument();
            using (var writer = document.CreateWriter())
            {
                ((IXmlSerializable)signal).WriteXml(writer);
            }

            return document.Root;
        }

        [Fact]
        public void APickedPinIsWrittenAsTheSignalsIdx()
        {
            // As read from the controller's configuration: its pin is 4, no pin object yet.
            var signal = new SignalDescriptor(4, false, new Periph("coolant_flood"));

            signal.MappedPin = new HardwarePin(9, HardwarePin.PinType.Output, "Out 9");
            Assert.Equal("9", Written(signal).Attribute("idx").Value);

            // Loading the settings finds no pin object for an id the pin list lacks; the pin stays.
            signal.MappedPin = null;
            Assert.Equal("9", Written(signal).Attribute("idx").Value);
        }
    }
}
