/*
 * Holds the two HidSharp devices used for one pendant, one for input and one for output; either
 * stays null until it is assigned through the constructor or its property.
 */
using HidSharp;

namespace Plugins.Pendant.XHCModule
{
    public class HidChannels
    {
        private HidDevice _inputChannel = null;
        private HidDevice _outputChannel = null;

        public HidDevice OutputChannel
        {
            get { return this._outputChannel; }
            set { this._outputChannel = value; }
        }

        public HidDevice InputChannel
        {
            get { return this._inputChannel; }
            set { this._inputChannel = value; }
        }

        public HidChannels()
        { }

        public HidChannels(HidDevice input, HidDevice output)
        {
            this._inputChannel = input;
            this._outputChannel = output;
        }
    }
}
