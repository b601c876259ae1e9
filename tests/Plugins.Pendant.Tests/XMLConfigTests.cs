using System.IO;
using System.Linq;
using Plugins.Pendant.Abstract;
using Plugins.Pendant.Models;
using Plugins.Pendant.Persistence;
using Shared.Enumerations;
using Shared.Models;
using Xunit;

namespace Plugins.Pendant.Tests
{
    public class XMLConfigTests
    {
        [Fact]
        public void SavedProfilesAndSystemSettingsLoadBack()
        {
            var workDir = TestSetup.CreateWorkingDirectory();
            var gray = new Whb04BPendantProfile(3, ModuleType.Milling, PendantInputType.Whb04BGray) { Name = "Mill", EncoderFullSpeedValue = 12 };
            gray.Modifiers.Add(new ModifierMapping(ModifierButtons.M1, PendantControl.Button11));
            gray.ButtonShortcuts.Add(new ButtonFunction(PMID.BtnGcodeRewindId, PendantControl.Button1, ModifierButtons.M1));
            gray.MpgJogMappings.Add(new AxisMinMaxFunction(PMID.JogPendMpgYId, PendantControl.Axis1, -0.5, 1));
            gray.JogModeMapping.Add(PendantControl.Axis6, new JogModeSwitchFunction(PendantControl.Axis6, PMID.JogRate, 2.0, PMID.JogStepId, 0.001));
            var pad = new XInputProfile(4, ModuleType.Plasma) { Name = "Pad" };
            var stick = new ControlCombination(PendantControl.Axis0, ModifierButtons.M2);
            pad.StickMapping.Add(stick, new ActionMappingPair(PendantControl.Axis0, PMID.BtnJogPendContXMinusId, PMID.BtnJogPendContXPlusId, 0.5f));
            pad.AnalogAxisMappings.Add(new AnalogMinMaxPendantFunction(PMID.JogXAnalog, PendantControl.Axis0, -1, 1));

            var config = new PendantConfig();
            config.Input.Profiles.Add(gray);
            config.Input.Profiles.Add(pad);
            config.System.LastUsedProfiles[ModuleType.Milling] = 3;
            config.System.LastKnownDevice = new PendantDevice("hid#vid_10ce&pid_eb93#1", PendantInputType.Whb04BGray, "WHB04B", new DeviceId(0x10CE, 0xEB93), new object());

            var writer = new XMLConfig();
            writer.Init(workDir);
            writer.SaveConfig(config);
            var reader = new XMLConfig();
            reader.Init(workDir);
            var loaded = reader.GetConfig();

            Assert.True(File.Exists(Path.Combine(workDir, "Config", "Pendant", "Pendant.config")));
            var loadedGray = (Whb04BPendantProfile)loaded.Input.Profiles[0];
            Assert.Equal(gray, loadedGray);
            Assert.Equal("Mill", loadedGray.Name);
            Assert.Equal(12, loadedGray.EncoderFullSpeedValue);
            Assert.Equal(PendantControl.Button11, loadedGray.Modifiers.Single().Button);
            Assert.Equal(gray.ButtonShortcuts[0], loadedGray.ButtonShortcuts.Single());
            Assert.Equal(-0.5, loadedGray.MpgJogMappings.Single().MinValue);
            var jogMode = loadedGray.JogModeMapping[PendantControl.Axis6];
            Assert.Equal(PMID.JogStepId, jogMode.CreateAction((int)PendantJogMode.Step).ControlID);
            Assert.Equal(0.001, jogMode.CreateAction((int)PendantJogMode.Step).ControlValue);

            var loadedPad = (XInputProfile)loaded.Input.Profiles[1];
            Assert.Equal(ModuleType.Plasma, loadedPad.SupportedModules);
            Assert.Equal(PMID.BtnJogPendContXPlusId, loadedPad.StickMapping[stick].CreateAction(0.7f).ControlID);
            Assert.Equal(1, ((AnalogMinMaxPendantFunction)loadedPad.AnalogAxisMappings.Single()).CreateAction(3).ControlValue);

            Assert.Equal(3, loaded.System.LastUsedProfiles[ModuleType.Milling]);
            Assert.Equal(config.System.LastKnownDevice, loaded.System.LastKnownDevice);
            Assert.Equal(PendantInputType.Whb04BGray, loaded.System.LastKnownDevice.Type);
            Assert.Null(loaded.System.LastKnownDevice.Device);
        }
    }
}
