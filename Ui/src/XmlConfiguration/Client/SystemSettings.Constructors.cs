using System.Globalization;
using System.Linq;
using Common.Collections;
using Ui.Constants;
using Ui.Models;

namespace Ui.XmlConfiguration.Client
{
    public partial class SystemSettings
    {
        /// <summary>
        /// Settings in the current UI language, metric, with the predefined jog steps.
        /// </summary>
        public SystemSettings()
        {
            defaultLanguage = CultureInfo.CurrentUICulture;
            isSingleInstance = true;
            jogSteps = PMConstants.PredefinedJogRates.Select(js => new JogStep(js.Id, js.Value)).ToList();
            lastSelectedJogStep = jogSteps.FirstOrDefault();
            distanceUnits = DistanceUnits.Metric;
            nextUpdatePromt = PMConstants.NextUpdatePromt;
        }

        /// <summary>
        /// Copy of <paramref name="obj"/> with its own jog steps; the copy starts without unsaved
        /// changes.
        /// </summary>
        private SystemSettings(SystemSettings obj)
        {
            defaultLanguage = obj.defaultLanguage;
            isSingleInstance = obj.isSingleInstance;
            isDefaultModuleSet = obj.isDefaultModuleSet;
            defaultModuleName = obj.defaultModuleName;
            defaultExitOption = obj.defaultExitOption;
            autoUpdateOff = obj.autoUpdateOff;
            supportEmailAddress = obj.supportEmailAddress;
            jogSteps = obj.jogSteps.Select(js => new JogStep(js.Id, js.Value)).ToList();
            lastSelectedJogStep = obj.lastSelectedJogStep == null ? null : jogSteps.FirstOrDefault(js => js.Id == obj.lastSelectedJogStep.Id);
            distanceUnits = obj.distanceUnits;
            nextUpdatePromt = obj.nextUpdatePromt;
            Dirty = false;
        }
    }
}
