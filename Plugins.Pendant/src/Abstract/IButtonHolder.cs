using System.Collections.Generic;
using Plugins.Pendant.Models;

namespace Plugins.Pendant.Abstract {
    interface IButtonHolder {
        /// <summary>
        /// Button shortcuts and the controls that act as modifiers for them.
        /// </summary>
        List<ButtonFunction> ButtonShortcuts { get; }
        List<ModifierMapping> Modifiers { get; }
    }
}
