/*
 * Carries height, voltage, delay and radius settings as decimals, three boolean flags and a curve
 * table keyed by enumerated strings. Every member is a plain field or auto-property, with no logic
 * or change notification.
 */
namespace Plasma.ViewModels
{
    using System.Collections.Generic;

    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.CommandWpf;
    using GalaSoft.MvvmLight.Ioc;

    using Plasma.Core;
    using Plasma.Enumerations;

    using Shared.Core;
    using Shared.Models;

    using Pm = Shared.Models.PMID;

    using Application = System.Windows.Application;

    using Common.Collections.Observable;

    public class ThcConfigurationViewModel : ViewModelBase
    {
        #region Fields

        /// <summary>
        /// A public field that is null until assigned; keys are unique, so Add with an existing
        /// EnumeratedString throws, while the indexer overwrites.
        /// </summary>
        public Dictionary<EnumeratedString, Point2> CharacteristicCurveData;

        #endregion

        #region Properties

        /// <summary>
        /// Uses decimal, unlike the double settings on PresetViewModel, so moving values between
        /// them needs an explicit conversion, which throws for NaN or infinity.
        /// </summary>
        public decimal CutHeight { get; set; }

        public decimal CutVoltage { get; set; }

        public decimal DelayBeforeRegulating { get; set; }

        public decimal DelayBeforeSmartBurn { get; set; }

        public bool Detail { get; set; }

        /// <summary>
        /// This class creates no instance, so the property is null until something sets it.
        /// </summary>
        public SimpleObservableCollection<EnumeratedString> EnumeratedStrings { get; set; }

        public decimal MinimumMovementRadius { get; set; }

        public decimal NoMovementRadius { get; set; }

        public decimal NominalHeight { get; set; }

        public decimal PierceHeight { get; set; }

        public decimal PierceVoltage { get; set; }

        public bool UseInMachine { get; set; }

        public bool UseSlaveAxes { get; set; }

        #endregion
    }
}
