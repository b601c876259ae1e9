using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using Common.Collections;
using Shared.Abstract;
using Shared.Enumerations;
using Shared.Models;
using Xunit;

namespace Shared.Tests
{
    public class SharedTests
    {
        private static T RoundTrip<T>(T value)
        {
            var serializer = new DataContractSerializer(typeof(T));
            using (var stream = new MemoryStream())
            {
                serializer.WriteObject(stream, value);
                stream.Position = 0;
                return (T)serializer.ReadObject(stream);
            }
        }

        [Fact]
        public void CompositeIdPacksLikeTheWireIdBlock()
        {
            // Index in bytes 0-1, flags in byte 2 (bit 0: unit conversion), type in byte 3.
            var id = new CompositeID(PMControlType.StrVal, 0x1234, true);
            Assert.Equal(0x04011234u, id.ID);
            Assert.Equal(0x010000C9u, PMID.AxisXCoordId.ID);
            Assert.Equal(PMControlType.NumVal, PMID.AxisXCoordId.ControlType);

            var unpacked = new CompositeID((int)id.ID);
            Assert.Equal(PMControlType.StrVal, unpacked.ControlType);
            Assert.Equal(0x1234, unpacked.IndexNumber);
            Assert.True(unpacked.UnitConversionNecessary);
            Assert.Equal(id.ID, unpacked.ID);
            Assert.Equal(id.ID, new CompositeID(int.Parse(id.ToString())).ID);
        }

        [Fact]
        public void CompositeIdEqualityIgnoresTheFlag()
        {
            var set = new HashSet<CompositeID> { PMID.AxisXCoordId };
            var key = new CompositeID(PMControlType.NumVal, 201, true);

            Assert.Contains(key, set);
            Assert.Equal(key.GetHashCode(), PMID.AxisXCoordId.GetHashCode());
            Assert.NotEqual(new CompositeID(PMControlType.Button, 201), key);
            Assert.False(key.Equals(null));
        }

        [Fact]
        public void ControlActionKeepsItsValues()
        {
            var action = new ControlAction(PMID.AxisXCoordId, 2.5);
            Assert.Equal(2.5, action.NewValue);
            Assert.Same(PMID.AxisXCoordId, ((IControlAction)action).controlID);

            action.SetData(1);
            action.SetModifierActionOverMouse(action.GetModifierActionOverMouse() | CMDModifiers.Second);
            Assert.Equal(1, action.ControlValue);
            Assert.Equal(2.5, action.OldValue);
            Assert.Equal(CMDModifiers.Second, action.Modifiers);

            Assert.Equal("G0 X1", new ControlAction(PMID.AxisXCoordId, "G0 X1").NewStrValue);
        }

        [Fact]
        public void PluginEventCrossesThePipeWithItsPayload()
        {
            var action = new ControlAction(new CompositeID(PMControlType.Button, 214), 1) { Modifiers = CMDModifiers.First };
            var sent = new PluginEventContext
            {
                PluginGUID = "guid",
                PluginVersion = "1.0",
                PluginState = new PluginState(PluginEventType.ControlActionDone, action)
            };

            var received = RoundTrip(sent);

            Assert.Equal(PluginEventType.ControlActionDone, received.PluginState.PluginEvent);
            var payload = Assert.IsType<ControlAction>(received.PluginState.Payload);
            Assert.Equal(action.ControlID, payload.ControlID);
            Assert.Equal(1, payload.NewValue);
            Assert.Equal(CMDModifiers.First, payload.Modifiers);
            Assert.Empty(RoundTrip(new ControlsSubscriptionPackage(null)).Data);
        }

        [Fact]
        public void HostInfoCrossesThePipeWithItsPayload()
        {
            var data = new ControlActionData("Home X", "", ControlActionFilter.AvailableToPlugins, ModuleType.Plasma, ShortcutActionType.PressAndRelease)
            {
                ID = PMID.AxisXCoordId
            };
            var sent = new HostInfoContext(HostInfoType.ControlActionsAvailable, new ControlActionsPackage(new[] { data }));

            var received = RoundTrip(sent);

            var entry = Assert.Single(Assert.IsType<ControlActionsPackage>(received.Payload).Data);
            Assert.Equal(HostInfoType.ControlActionsAvailable, received.InfoType);
            Assert.Equal(PMID.AxisXCoordId, entry.ID);
            Assert.Equal(ModuleType.Plasma, entry.ModuleRequired);
            Assert.Equal(ShortcutActionType.PressAndRelease, entry.ActionType);
        }

        [Fact]
        public void PluginContextsMatchByIdAndVersionIgnoringCase()
        {
            var known = new Dictionary<IPluginContext, bool> { { new PluginContext { UniqueID = "Pendant", Version = "1.0.A" }, true } };

            Assert.True(known.ContainsKey(new PluginContext { UniqueID = "PENDANT", Version = "1.0.a", Name = "other" }));
            Assert.False(known.ContainsKey(new PluginContext { UniqueID = "Pendant", Version = "1.1" }));
        }

        [Fact]
        public void RangeChangesTellBindingsTheNewCount()
        {
            var list = new RangeEnabledObservableCollection<int>();
            var changed = new List<string>();
            ((System.ComponentModel.INotifyPropertyChanged)list).PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

            list.AddRange(new[] { 1, 2, 3 });
            list.RemoveRange(new[] { 2 });

            Assert.Equal(new[] { "Count", "Item[]", "Count", "Item[]" }, changed);
        }
    }
}
