using System.Collections.Generic;
using System.Linq;
using Shared.Enumerations;
using Ui.Models;

namespace Ui.XmlConfiguration.Client
{
    public partial class ModuleSettings
    {
        /// <summary>
        /// One entity per module the client can run.
        /// </summary>
        public ModuleSettings()
        {
            entities = new Dictionary<ModuleType, ModuleEntity>
            {
                { ModuleType.Oxyfuel, new ModuleEntity() },
                { ModuleType.Plasma, new ModuleEntity() }
            };
        }

        /// <summary>
        /// Copy of <paramref name="obj"/> with cloned entities; the copy starts without unsaved
        /// changes.
        /// </summary>
        private ModuleSettings(ModuleSettings obj)
        {
            entities = obj.entities.ToDictionary(e => e.Key, e => e.Value.DeepClone());
            Dirty = false;
        }
    }
}
