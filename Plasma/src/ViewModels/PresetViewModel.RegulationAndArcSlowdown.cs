/*
 * Exposes a preset's regulation speed, minimum regulation speed, tube diameter and corner-slowdown
 * radius and percent as bindable values, along with their spin-step sizes and several
 * button-pressed flags. Each value getter reads SelectedPreset and, when UsesDistanceUnits says
 * the parameter is length-based, converts from the preset's stored units to the client's
 * configured units. Each setter converts the other way, clamps the value, skips changes under
 * 0.01, writes to the preset and raises PropertyChanged. Step sizes and the pipe limit come from
 * _pmControls.GetValue by PMID key. Button flags go through MvvmLight's Set.
 */
using GalaSoft.MvvmLight;
using Math = System.Math;
using System;
using Common.Collections;
using Plasma.Models;
using Plasma.Enumerations;
using Shared.Models;
using Ui.Core;

namespace Plasma.ViewModels
{
    /// <summary>
    /// ViewModel для предустановки.
    /// </summary>
    public partial class PresetViewModel : ViewModelBase
    {
        /// <summary>
        /// Скорость резки (мм/мин).
        /// </summary>
        public double RegulationSpeed
        {
            get
            {
                // With no preset selected the getter reports 0 instead of dereferencing null, and
                // the setter ignores input.
                if (SelectedPreset == null)
                    return 0;

                // UsesDistanceUnits decides per parameter whether unit conversion applies. If it
                // does not, the stored number is shown unchanged.
                if (!UsesDistanceUnits(CuttingParameterType.RegulationSpeed))
                    return SelectedPreset.RegulationSpeed;

                // Converts from the units recorded in the preset's Metadata to the client's system
                // units, so the displayed value is in client units. The setter below applies the
                // reverse conversion.
                return _pmControls.ConvertControlValue(SelectedPreset.Metadata.DistanceUnits,
                    _pmControls.ClientSettings.System.DistanceUnits, SelectedPreset.RegulationSpeed, false);
            }
            set
            {
                if (SelectedPreset == null)
                    return;

                // Input arrives in client units and is converted back to the preset's own units,
                // so the clamp, comparison and storage below all work in preset units.
                var newValue = UsesDistanceUnits(CuttingParameterType.RegulationSpeed)
                    ? _pmControls.ConvertControlValue(_pmControls.ClientSettings.System.DistanceUnits,
                        SelectedPreset.Metadata.DistanceUnits, value, false)
                    : value;

                // Negative input is clamped rather than rejected, so -3 is stored as 0.
                if (newValue < 0)
                    newValue = 0;

                // Changes smaller than 0.01 in preset units are dropped with no store and no
                // notification. For example, a stored 5.004 and an input of 5.0 differ by 0.004,
                // so nothing happens.
                if (Math.Abs(newValue - SelectedPreset.RegulationSpeed) < 0.01)
                    return;

                SelectedPreset.RegulationSpeed = newValue;
                // The notification comes after the model is updated, so bound controls re-read the
                // value through the converting getter.
                RaisePropertyChanged(() => RegulationSpeed);
            }
        }
        
        /// <summary>
        /// Инкремент и декремент скорости резки (мм/мин).
        /// </summary>
        public double RegulationSpeedIncValue
        {
            // The step size comes from the machine parameter store, not from the preset. It is
            // read on every access and is not unit-converted.
            get { return _pmControls.GetValue(PMID.PlasmaRegulationSpeedIncVal); }
            // The step is read-only, so a two-way binding that writes to it would throw.
            set { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Минимальная скорость резки (мм/мин).
        /// </summary>
        public double RegulationSpeedMin
        {
            // Uses the same null guard and unit conversion as RegulationSpeed, applied to the
            // minimum speed field.
            get
            {
                if (SelectedPreset == null)
                    return 0;

                if (!UsesDistanceUnits(CuttingParameterType.RegulationSpeedMin))
                    return SelectedPreset.RegulationSpeedMin;

                return _pmControls.ConvertControlValue(SelectedPreset.Metadata.DistanceUnits,
                    _pmControls.ClientSettings.System.DistanceUnits, SelectedPreset.RegulationSpeedMin, false);
            }
            set
            {
                if (SelectedPreset == null)
                    return;

                // Uses the same conversion, zero clamp and 0.01 threshold as RegulationSpeed. The
                // value is not compared with RegulationSpeed here.
                var newValue = UsesDistanceUnits(CuttingParameterType.RegulationSpeedMin)
                    ? _pmControls.ConvertControlValue(_pmControls.ClientSettings.System.DistanceUnits,
                        SelectedPreset.Metadata.DistanceUnits, value, false)
                    : value;

                if (newValue < 0)
                    newValue = 0;

                if (Math.Abs(newValue - SelectedPreset.RegulationSpeedMin) < 0.01)
                    return;

                SelectedPreset.RegulationSpeedMin = newValue;
                RaisePropertyChanged(() => RegulationSpeedMin);
            }
        }
        
        /// <summary>
        /// Инкремент и декремент минимальной скорости резки (мм/мин).
        /// </summary>
        public double RegulationSpeedMinIncValue
        {
            // Read under its own machine parameter id, separate from the RegulationSpeed step.
            get { return _pmControls.GetValue(PMID.PlasmaRegulationSpeedMinIncVal); }
            set { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Диаметр трубки (мм).
        /// </summary>
        public double TubeDiameter
        {
            // Uses the same pattern as RegulationSpeed, reading the preset's tube diameter.
            get
            {
                if (SelectedPreset == null)
                    return 0;

                if (!UsesDistanceUnits(CuttingParameterType.TubeDiameter))
                    return SelectedPreset.TubeDiameter;

                return _pmControls.ConvertControlValue(SelectedPreset.Metadata.DistanceUnits,
                    _pmControls.ClientSettings.System.DistanceUnits, SelectedPreset.TubeDiameter, false);
            }
            set
            {
                if (SelectedPreset == null)
                    return;

                // Only the zero clamp applies here. PipeMaxValue is not consulted by this setter.
                var newValue = UsesDistanceUnits(CuttingParameterType.TubeDiameter)
                    ? _pmControls.ConvertControlValue(_pmControls.ClientSettings.System.DistanceUnits,
                        SelectedPreset.Metadata.DistanceUnits, value, false)
                    : value;

                if (newValue < 0)
                    newValue = 0;

                if (Math.Abs(newValue - SelectedPreset.TubeDiameter) < 0.01)
                    return;

                SelectedPreset.TubeDiameter = newValue;
                RaisePropertyChanged(() => TubeDiameter);
            }
        }

        /// <summary>
        /// Инкремент и декремент диаметра трубки (мм).
        /// </summary>
        public double TubeDiameterIncValue
        {
            // Read under the pipe diameter parameter id.
            get { return _pmControls.GetValue(PMID.PipeDiameterIncValId); }
            set { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Максимально возможное положение трубки по высоте.
        /// </summary>
        public double PipeMaxValue
        {
            get
            {
                // A positive stored maximum is returned as is. Zero or a negative value yields
                // double.MaxValue, so a stored 0 places no practical upper bound. GetValue is
                // called twice when the value is positive.
                return _pmControls.GetValue(PMID.PipeMaxValueId) > 0.0
                    ? _pmControls.GetValue(PMID.PipeMaxValueId)
                    : double.MaxValue;
            }
        }

        /// <summary>
        /// Радиус замедления в углах (мм).
        /// </summary>
        public double ArcSlowdownRadius
        {
            // Uses the same null guard and conversion path as RegulationSpeed, applied to the
            // slowdown radius.
            get
            {
                if (SelectedPreset == null)
                    return 0;

                if (!UsesDistanceUnits(CuttingParameterType.ArcSlowdownRadius))
                    return SelectedPreset.ArcSlowdownRadius;

                return _pmControls.ConvertControlValue(SelectedPreset.Metadata.DistanceUnits,
                    _pmControls.ClientSettings.System.DistanceUnits, SelectedPreset.ArcSlowdownRadius, false);
            }
            set
            {
                if (SelectedPreset == null)
                    return;

                // Uses the same conversion, zero clamp and 0.01 threshold as the other setters.
                var newValue = UsesDistanceUnits(CuttingParameterType.ArcSlowdownRadius)
                    ? _pmControls.ConvertControlValue(_pmControls.ClientSettings.System.DistanceUnits,
                        SelectedPreset.Metadata.DistanceUnits, value, false)
                    : value;

                if (newValue < 0)
                    newValue = 0;

                if (Math.Abs(newValue - SelectedPreset.ArcSlowdownRadius) < 0.01)
                    return;

                SelectedPreset.ArcSlowdownRadius = newValue;
                RaisePropertyChanged(() => ArcSlowdownRadius);
            }
        }

        /// <summary>
        /// Инкремент и декремент Радиус замедления в углах (мм).
        /// </summary>
        public double ArcSlowdownRadiusIncValue
        {
            // Read-only step for the slowdown radius control.
            get { return _pmControls.GetValue(PMID.PlasmaArcSlowdownRadiusIncVal); }
            set { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Процент замедления в углах.
        /// </summary>
        public double ArcSlowdownPercent
        {
            // Follows the same path as the other getters, and UsesDistanceUnits decides for this
            // parameter whether conversion applies.
            get
            {
                if (SelectedPreset == null)
                    return 0;

                if (!UsesDistanceUnits(CuttingParameterType.ArcSlowdownPercent))
                    return SelectedPreset.ArcSlowdownPercent;

                return _pmControls.ConvertControlValue(SelectedPreset.Metadata.DistanceUnits,
                    _pmControls.ClientSettings.System.DistanceUnits, SelectedPreset.ArcSlowdownPercent, false);
            }
            set
            {
                if (SelectedPreset == null)
                    return;

                // After this conversion the value is in preset units, and the 0–100 clamp below is
                // applied to it.
                var newValue = UsesDistanceUnits(CuttingParameterType.ArcSlowdownPercent)
                    ? _pmControls.ConvertControlValue(_pmControls.ClientSettings.System.DistanceUnits,
                        SelectedPreset.Metadata.DistanceUnits, value, false)
                    : value;

                if (newValue < 0)
                    newValue = 0;
                // The upper clamp applies only to this parameter. An input of 120 becomes 100, and
                // if 100 is already stored the 0.01 check then skips both the store and the
                // notification.
                if (newValue > 100)
                    newValue = 100;

                if (Math.Abs(newValue - SelectedPreset.ArcSlowdownPercent) < 0.01)
                    return;

                SelectedPreset.ArcSlowdownPercent = newValue;
                RaisePropertyChanged(() => ArcSlowdownPercent);
            }
        }

        /// <summary>
        /// Инкремент и декремент Процент замедления в углах.
        /// </summary>
        public double ArcSlowdownPercentIncValue
        {
            // Scales the stored step by 100, so a stored 0.05 becomes 5. This matches the 0–100
            // range the setter clamps to.
            get { return _pmControls.GetValue(PMID.PlasmaArcSlowdownPercentIncVal) * 100; }
            set { throw new NotSupportedException(); }
        }


        /// <summary>
        /// Нажата кнопка уменьшения величины подачи разогрева (состояние).
        /// </summary>
        public bool BtnCutFeedMinusState
        {
            get
            {
                return _btnCutFeedMinusState;
            }
            set
            {
                // MvvmLight's Set assigns the backing field and raises PropertyChanged under the
                // given name only when the value actually differs. The string must match the
                // property name or bindings will not refresh.
                Set("BtnCutFeedMinusState", ref _btnCutFeedMinusState, value);
            }
        }

        /// <summary>
        /// Нажата кнопка увеличения величины подачи разогрева (состояние).
        /// </summary>
        public bool BtnCutFeedPlusState
        {
            get
            {
                return _btnCutFeedPlusState;
            }
            set
            {
                // Uses the same Set pattern, and the name string must stay in step with the
                // property name.
                Set("BtnCutFeedPlusState", ref _btnCutFeedPlusState, value);
            }
        }
        /// <summary>
        /// Нажата кнопка уменьшения стартовой высоты прошивки (Состояние).
        /// </summary>
        public bool BtnProbeStartHeightMinusState
        {
            get
            {
                return _btnProbeStartHeightMinusState;
            }
            set
            {
                // Raises a change notification only when the pressed state flips.
                Set("BtnProbeStartHeightMinusState", ref _btnProbeStartHeightMinusState, value);
            }
        }
        /// <summary>
        /// Нажата кнопка увеличения стартовой высоты прошивки (Состояние).
        /// </summary>
        public bool BtnProbeStartHeightPlusState
        {
            get
            {
                return _btnProbeStartHeightPlusState;
            }
            set
            {
                // Uses the same change-only notification as the other button flags.
                Set("BtnProbeStartHeightPlusState", ref _btnProbeStartHeightPlusState, value);
            }
        }
        /// <summary>
        /// Нажата кнопка уменьшения скорости подачи в прошивке (Состояние).
        /// </summary>
        public bool BtnProbeFeedMinusState
        {
            get
            {
                return _btnProbeFeedMinusState;
            }
            set
            {
                // The name passed to Set must match BtnProbeFeedMinusState for bindings to update.
                Set("BtnProbeFeedMinusState", ref _btnProbeFeedMinusState, value);
            }
        }
        /// <summary>
        ///  Нажата кнопка увеличения скорости подачи в прошивке (Состояние).
        /// </summary>
        public bool BtnProbeFeedPlusState
        {
            get
            {
                return _btnProbeFeedPlusState;
            }
            set
            {
                // Raises PropertyChanged only when the value differs from the stored field.
                Set("BtnProbeFeedPlusState", ref _btnProbeFeedPlusState, value);
            }
        }
        /// <summary>
        /// Нажата кнопка уменьшения высоты пробивания (Состояние).
        /// </summary>
        public bool BtnPierceHeightMinusState
        {
            get
            {
                return _btnPierceHeightMinusState;
            }
            set
            {
                // Uses the same Set pattern; renaming the property requires updating this string
                // too.
                Set("BtnPierceHeightMinusState", ref _btnPierceHeightMinusState, value);
            }
        }
    }
}
