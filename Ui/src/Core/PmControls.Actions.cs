namespace Ui.Core
{
    #region Using

    using System;
    using System.Collections.Generic;
    using System.Reflection;

    using Common.Collections;
    using Common.EventArgs;

    using EvlaRix.Model;

    using Shared.Enumerations;
    using Shared.Models;

    using Ui.Models;

    #endregion

    /// <summary>
    /// The control catalogue of this program (the controls of <see cref="PMID"/>), the actions it
    /// offers to shortcuts and plug-ins, and the state the controller reports for the client.
    /// </summary>
    public sealed partial class PmControls
    {
        /// <summary>
        /// Access flags of this client as the controller last reported them.
        /// </summary>
        private ClientState.StateFlags _machineFlags;

        /// <summary>
        /// The buttons the Ui's own panels send pressed (1) and released (0): the controller moves
        /// while they are held (jog, hold run, torch and regulator up/down).
        /// </summary>
        private static readonly HashSet<CompositeID> HoldButtons = new HashSet<CompositeID>
        {
            PMID.BtnJogXMinusId, PMID.BtnJogXPlusId, PMID.BtnJogYMinusId, PMID.BtnJogYPlusId, PMID.BtnJogZMinusId, PMID.BtnJogZPlusId,
            PMID.BtnJogAMinusId, PMID.BtnJogAPlusId, PMID.BtnJogBMinusId, PMID.BtnJogBPlusId, PMID.BtnJogCMinusId, PMID.BtnJogCPlusId,
            PMID.BtnJogUMinusId, PMID.BtnJogUPlusId, PMID.BtnJogVMinusId, PMID.BtnJogVPlusId, PMID.BtnJogWMinusId, PMID.BtnJogWPlusId,
            PMID.BtnHoldRunForward, PMID.BtnHoldRunReverse, PMID.PlasmaBtnMoveTorchUp, PMID.PlasmaBtnMoveTorchDown,
            PMID.OxyBtnUpOutput, PMID.OxyBtnDownOutput, PMID.OxyBtnRegUpManual, PMID.OxyBtnRegDownManual
        };

        /// <summary>
        /// Fills the available actions: every button control of this program, for keyboard
        /// shortcuts and plug-ins alike: the held buttons (<see cref="HoldButtons"/>) pressed and
        /// released like the Ui's own buttons, the others pressed only (a release would run them
        /// again: spindle on then off, two steps, zero twice). The
        /// oxy-fuel and plasma buttons belong to their module; the others name no module, which
        /// every module's request (<see cref="GetControlsAvailableData"/>, a plug-in's filter) takes.
        /// </summary>
        public void FillControlsAvailable()
        {
            ControlActionDataLock.EnterWriteLock();
            try
            {
                this.ControlActionData.Clear();
                foreach (var control in GetCatalogue())
                {
                    if (control.Value.ControlType != PMControlType.Button || this.ControlActionData.ContainsKey(control.Value))
                    {
                        continue;
                    }

                    this.ControlActionData.Add(control.Value, this.GetControlActionMetadata(control.Key, ControlActionFilter.All, GetModuleOf(control.Key), HoldButtons.Contains(control.Value) ? ShortcutActionType.PressAndRelease : ShortcutActionType.Press));
                }
            }
            finally
            {
                ControlActionDataLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Takes the features the controller reports as the active ones, then raises
        /// <see cref="ActiveFeaturesChanged"/>.
        /// </summary>
        /// <param name="activeFeatures">The features of the controller's licence data.</param>
        public void ResolveMenuButtons(HashSet<LicenseCode> activeFeatures)
        {
            this.SetLicenses(activeFeatures);
        }

        /// <summary>
        /// Gets the handler that takes a theme the theme manager applied into the settings.
        /// </summary>
        public EventHandler<EventArgs<string>> GetThemeChangedHandler()
        {
            return this.ThemeChangedHandler;
        }

        /// <summary>
        /// Stores the client state the controller reported.
        /// </summary>
        /// <param name="state">The reported state.</param>
        public void ApplyClientState(ClientState state)
        {
            this._machineFlags = state.State;
        }

        /// <summary>
        /// Gets the access flags the controller last reported.
        /// </summary>
        public ClientState.StateFlags GetMachineFlags()
        {
            return this._machineFlags;
        }

        /// <summary>
        /// Registers every control of this program, under its <see cref="PMID"/> name.
        /// </summary>
        private void RegisterControls()
        {
            foreach (var control in GetCatalogue())
            {
                if (!this.IControls.ContainsKey(control.Value))
                {
                    this.IControls.Add(control.Value, new PmControl { ControlType = control.Value.ControlType, ControlName = control.Key });
                }
            }
        }

        /// <summary>
        /// Gets the controls of <see cref="PMID"/> by name.
        /// </summary>
        private static IEnumerable<KeyValuePair<string, CompositeID>> GetCatalogue()
        {
            foreach (var property in typeof(PMID).GetProperties(BindingFlags.Public | BindingFlags.Static))
            {
                if (property.GetValue(null) is CompositeID id)
                {
                    yield return new KeyValuePair<string, CompositeID>(property.Name, id);
                }
            }
        }

        /// <summary>
        /// Gets the module a control belongs to, by the prefix of its name; none for the others.
        /// </summary>
        private static ModuleType GetModuleOf(string controlName)
        {
            if (controlName.StartsWith("Oxy", StringComparison.Ordinal))
            {
                return ModuleType.Oxyfuel;
            }

            if (controlName.StartsWith("Plasma", StringComparison.Ordinal) || controlName.StartsWith("Thc", StringComparison.Ordinal))
            {
                return ModuleType.Plasma;
            }

            return ModuleType.Unknown;
        }
    }
}
