using Plugins.Pendant.XInputModule;
using Xunit;

namespace Plugins.Pendant.Tests
{
    public class XInputKeystrokeTests
    {
        [Fact]
        public void FlagsUserIndexAndHidCodeKeepTheirOwnBytes()
        {
            var keystroke = new XInputKeystroke { Flags = 1, UserIndex = 2, HidCode = 0x33 };

            Assert.Equal(1, keystroke.Flags);
            Assert.Equal(2, keystroke.UserIndex);
            Assert.Equal(0x33, keystroke.HidCode);
        }
    }
}
