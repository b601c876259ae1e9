/*
 * Holds the settings entities keyed by module type, plus a change flag. Assigning a different
 * Entities value through the setter sets Dirty, and DeepClone copies the object through a
 * constructor that takes another instance.
 */
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Serialization;
using Common.Cloneable;
using Common.Constants;
using Common.ExtensionMethods;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight;
using Shared.Enumerations;
using Ui.Models;

namespace Ui.XmlConfiguration.Client
{
    public partial class ModuleSettings : ObservableObject, IDeepCloneable<ModuleSettings>
    {
        /// <summary>
        /// This flag is sticky: the setter only ORs into it, so it stays true until internal code
        /// resets it.
        /// </summary>
        private bool dirty;
        public bool Dirty
        {
            get { return dirty; }
            internal set { dirty = value; }
        }

        private Dictionary<ModuleType, ModuleEntity> entities;
        public Dictionary<ModuleType, ModuleEntity> Entities
        {
            get { return entities; }
            set { Dirty |= Set("Entities", ref entities, value); }
        }

        #region DeepClone
        public ModuleSettings DeepClone()
        {
            return new ModuleSettings(this);
        }
        #endregion
    }
}
