/*
 * Static one-line accessors that read or write single values on the parameter, preheat and cutting
 * view models, plus small nested classes that carry captured state for delegates. Each setter
 * assigns one property and each getter returns one property, covering both the working values and
 * their matching IncVal values. The nested classes keep the presets view model (`owner`) together
 * with a dialog, a preset or a position. Their methods then save presets to a file, match presets
 * by name, or move the selection of `AllPresetsView`.
 */
using System;
using System.Collections.Generic;

using GalaSoft.MvvmLight;

using Microsoft.Win32;
using Oxyfuel.Models;
using Shared.Core;
using Ui.Models;


namespace Oxyfuel.ViewModels
{
	public partial class OxyfuelPresetViewModel : ViewModelBase
	{
		/// <summary>
		/// These setters pass `value` straight to the property, with no clamping or checks at this
		/// level, so any limits depend on the property setter itself.
		/// </summary>
		internal static void SetRapidHeight(ParametersViewModel parameters, double value)
		{
			parameters.RapidHeight = value;
		}

		internal static void SetProbeRadius(ParametersViewModel parameters, double value)
		{
			parameters.ProbeRadius = value;
		}

		internal static void SetNozzleHeight(ParametersViewModel parameters, double value)
		{
			parameters.NozzleHeight = value;
		}

		internal static void SetRegDelay(ParametersViewModel parameters, double value)
		{
			parameters.RegDelay = value;
		}

		internal static void SetArcSlowdownRadius(ParametersViewModel parameters, double value)
		{
			parameters.ArcSlowdownRadius = value;
		}

		internal static void SetArcSlowdownPercent(ParametersViewModel parameters, double value)
		{
			parameters.ArcSlowdownPercent = value;
		}

		internal static void SetRegSpeed(ParametersViewModel parameters, double value)
		{
			parameters.RegSpeed = value;
		}

		internal static void SetPipeDiameter(ParametersViewModel parameters, double value)
		{
			parameters.PipeDiameter = value;
		}

		internal static void SetPreheatDelay(PreheatViewModel preheat, double value)
		{
			preheat.PreheatDelay = value;
		}

		internal static void SetPreheatOffDelay(PreheatViewModel preheat, double value)
		{
			preheat.PreheatOffDelay = value;
		}

		internal static void SetBurningDelay(CuttingViewModel cutting, double value)
		{
			cutting.BurningDelay = value;
		}

		internal static void SetCutOffDelay(CuttingViewModel cutting, double value)
		{
			cutting.CutOffDelay = value;
		}

		/// <summary>
		/// Each IncVal getter returns the stored value for that parameter as it stands, with no
		/// scaling or defaulting here.
		/// </summary>
		internal static double GetCuttingFeedIncVal(ParametersViewModel parameters)
		{
			return parameters.CuttingFeedIncVal;
		}

		internal static double GetProbeStartHeightIncVal(ParametersViewModel parameters)
		{
			return parameters.ProbeStartHeightIncVal;
		}

		internal static double GetProbeFeedIncVal(ParametersViewModel parameters)
		{
			return parameters.ProbeFeedIncVal;
		}

		internal static double GetCuttingHeightIncVal(ParametersViewModel parameters)
		{
			return parameters.CuttingHeightIncVal;
		}

		internal static double GetRapidHeightIncVal(ParametersViewModel parameters)
		{
			return parameters.RapidHeightIncVal;
		}

		internal static double GetProbeRadiusIncVal(ParametersViewModel parameters)
		{
			return parameters.ProbeRadiusIncVal;
		}

		internal static double GetNozzleHeightIncVal(ParametersViewModel parameters)
		{
			return parameters.NozzleHeightIncVal;
		}

		internal static double GetRegDelayIncVal(ParametersViewModel parameters)
		{
			return parameters.RegDelayIncVal;
		}

		internal static double GetRegSpeedIncVal(ParametersViewModel parameters)
		{
			return parameters.RegSpeedIncVal;
		}

		internal static double GetPipeDiameterIncVal(ParametersViewModel parameters)
		{
			return parameters.PipeDiameterIncVal;
		}

		internal static double GetArcSlowdownRadiusIncVal(ParametersViewModel parameters)
		{
			return parameters.ArcSlowdownRadiusIncVal;
		}

		internal static double GetArcSlowdownPercentIncVal(ParametersViewModel parameters)
		{
			return parameters.ArcSlowdownPercentIncVal;
		}

		internal static double GetPreheatDelayIncVal(PreheatViewModel preheat)
		{
			return preheat.PreheatDelayIncVal;
		}

		internal static double GetBurningDelayIncVal(CuttingViewModel cutting)
		{
			return cutting.BurningDelayIncVal;
		}

		internal static double GetCutOffDelayIncVal(CuttingViewModel cutting)
		{
			return cutting.CutOffDelayIncVal;
		}

		internal static double GetPreheatOffDelayIncVal(PreheatViewModel preheat)
		{
			return preheat.PreheatOffDelayIncVal;
		}

		/// <summary>
		/// The getters below return the current working values rather than the IncVal values above.
		/// </summary>
		internal static double GetCuttingFeed(ParametersViewModel parameters)
		{
			return parameters.CuttingFeed;
		}

		internal static double GetProbeStartHeight(ParametersViewModel parameters)
		{
			return parameters.ProbeStartHeight;
		}

		internal static double GetProbeFeed(ParametersViewModel parameters)
		{
			return parameters.ProbeFeed;
		}

		internal static double GetCuttingHeight(ParametersViewModel parameters)
		{
			return parameters.CuttingHeight;
		}

		internal static double GetRapidHeight(ParametersViewModel parameters)
		{
			return parameters.RapidHeight;
		}

		internal static double GetProbeRadius(ParametersViewModel parameters)
		{
			return parameters.ProbeRadius;
		}

		internal static double GetNozzleHeight(ParametersViewModel parameters)
		{
			return parameters.NozzleHeight;
		}

		internal static double GetRegDelay(ParametersViewModel parameters)
		{
			return parameters.RegDelay;
		}

		internal static double GetRegSpeed(ParametersViewModel parameters)
		{
			return parameters.RegSpeed;
		}

		internal static double GetPipeDiameter(ParametersViewModel parameters)
		{
			return parameters.PipeDiameter;
		}

		internal static double GetPreheatDelay(PreheatViewModel preheat)
		{
			return preheat.PreheatDelay;
		}

		internal static double GetPreheatOffDelay(PreheatViewModel preheat)
		{
			return preheat.PreheatOffDelay;
		}

		internal static double GetBurningDelay(CuttingViewModel cutting)
		{
			return cutting.BurningDelay;
		}

		internal static double GetCutOffDelay(CuttingViewModel cutting)
		{
			return cutting.CutOffDelay;
		}

		/// <summary>
		/// Clears the list passed in, in place, so every holder of that same list instance sees it
		/// empty afterwards.
		/// </summary>
		internal static void ClearPresets(List<OxyPreset> presets)
		{
			presets.Clear();
		}

		/// <summary>
		/// The single shared `Instance` supplies `GetName` as a name-selector method.
		/// `NameSelector` is a static field that holds no delegate until one is assigned to it.
		/// </summary>
		[Serializable]
		private sealed class PresetNameLambdas
		{
			public static readonly PresetNameLambdas Instance = new PresetNameLambdas();

			public static Func<OxyPreset, string> NameSelector;

			/// <summary>
			/// Returns the name from the preset's metadata; a null preset or null `Metadata`
			/// throws.
			/// </summary>
			internal string GetName(OxyPreset p)
			{
				return p.Metadata.Name;
			}
		}

		/// <summary>
		/// Both `dlg` and `owner` must be set before `Save` runs, because it reads the chosen file
		/// name from the dialog and saves through the owner.
		/// </summary>
		private sealed class SavePresetsClosure
		{
			public SaveFileDialog dlg;

			public OxyfuelPresetViewModel owner;

			/// <summary>
			/// Logs a message that includes the chosen file name, then saves to that path through
			/// the owner's member. A second log message picks one of two texts based on the boolean
			/// result. A `false` result is only logged and is not raised as an error.
			/// </summary>
			internal void Save()
			{
				Logger.LogMessage(string.Concat(MDKNOLMJIHAOOGKIBPAGIKFJHEMIPPOMFLDL.OBFMIKMJHHLBMPKGNFOFNCICLKNEKPMBHPBE.DNAHBJHLODABAAGAOBNAGFHGEJPDNLFCAIFG(19518), dlg.FileName), Logger.Level.Info, "");
				bool saved = owner.FCPKCFMACEIGCGKBNAIIEENBBLLIFKKECJPD.JJPJFJFFDPKCJLOCBHGAKLPMGEFIKGJBNMPL(dlg.FileName);
				Logger.LogMessage(string.Concat(MDKNOLMJIHAOOGKIBPAGIKFJHEMIPPOMFLDL.OBFMIKMJHHLBMPKGNFOFNCICLKNEKPMBHPBE.DNAHBJHLODABAAGAOBNAGFHGEJPDNLFCAIFG(19584), saved ? MDKNOLMJIHAOOGKIBPAGIKFJHEMIPPOMFLDL.OBFMIKMJHHLBMPKGNFOFNCICLKNEKPMBHPBE.DNAHBJHLODABAAGAOBNAGFHGEJPDNLFCAIFG(19646) : MDKNOLMJIHAOOGKIBPAGIKFJHEMIPPOMFLDL.OBFMIKMJHHLBMPKGNFOFNCICLKNEKPMBHPBE.DNAHBJHLODABAAGAOBNAGFHGEJPDNLFCAIFG(19634)), Logger.Level.Info, "");
			}
		}

		/// <summary>
		/// Used as a predicate to find an existing preset whose name equals `newPreset`'s name.
		/// </summary>
		private sealed class PresetNameMatch
		{
			public OxyPreset newPreset;

			/// <summary>
			/// `string.Equals` compares ordinally and is case-sensitive, so "Cut" and "cut" do not
			/// match. A null name on `p` throws.
			/// </summary>
			internal bool HasSameName(OxyPreset p)
			{
				return p.Metadata.Name.Equals(newPreset.Metadata.Name);
			}
		}

		private sealed class SelectPresetClosure
		{
			public OxyPreset preset;

			public OxyfuelPresetViewModel owner;

			/// <summary>
			/// The view is refreshed first so that a preset just added or changed is part of the
			/// view before `MoveCurrentTo` looks for it. If the preset is not in the view, the move
			/// does not land on it.
			/// </summary>
			internal void Select()
			{
				owner.AllPresetsView.Refresh();
				owner.AllPresetsView.MoveCurrentTo(preset);
			}
		}

		private sealed class SelectPositionClosure
		{
			public int position;

			public OxyfuelPresetViewModel owner;

			/// <summary>
			/// Refreshes the view, moves to `position`, then pulls the selection back inside the
			/// list if it landed past either end. For example, with 5 items and position 5, the
			/// view is after last, so it moves to the last item (index 4). With position -1 it is
			/// before first, so it moves to the first item.
			/// </summary>
			internal void Select()
			{
				owner.AllPresetsView.Refresh();
				owner.AllPresetsView.MoveCurrentToPosition(position);
				if (owner.AllPresetsView.IsCurrentAfterLast)
				{
					owner.AllPresetsView.MoveCurrentToLast();
				}
				else if (owner.AllPresetsView.IsCurrentBeforeFirst)
				{
					owner.AllPresetsView.MoveCurrentToFirst();
				}
			}
		}

		private sealed partial class EntityCapture
		{
			/// <summary>
			/// Holds the captured module entity for use by the delegates built around this class.
			/// </summary>
			public ModuleEntity entity;
		}
	}
}
