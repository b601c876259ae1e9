/*
 * Holds the plugin's input and system settings as two replaceable sections, and builds independent
 * copies of both through a private copy constructor.
 */
using Common.Cloneable;
using System.Xml.Serialization;

namespace Plugins.Pendant.Models {
    public class PendantConfig : IDeepCloneable<PendantConfig> {
        private InputSettings _input;
        private SystemSettings _system;

        public SystemSettings System {
            get { return _system; }
            set { _system = value; }
        }

        public InputSettings Input {
            get { return _input; }
            set { _input = value; }
        }

        public PendantConfig() {
            _input = new InputSettings();
            _system = new SystemSettings();
        }

        /// <summary>
        /// Clones each section with its own DeepClone, so both must be non-null on the source.
        /// </summary>
        private PendantConfig(PendantConfig obj) {
            _input = obj._input.DeepClone();
            _system = obj._system.DeepClone();
        }

        public PendantConfig DeepClone() {
            return new PendantConfig(this);
        }
    }
}
