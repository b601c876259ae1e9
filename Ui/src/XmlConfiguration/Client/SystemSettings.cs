using System;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;
using Common.Cloneable;
using Common.Collections;
using Shared.Constants;
using System.Xml.Serialization;
using GalaSoft.MvvmLight;
using Ui.Constants;
using Ui.Models;


namespace Ui.XmlConfiguration.Client
{
	/// <summary>
	/// This class holds the system settings.
	/// Note that all default values are set using the constructor overload, <see cref="SystemSettings()"/>, and not
	/// with initializers for each field.  This allows us to capture direct modifications to the system settings by the
	/// user or through user interaction in the RenbeTec dashboard.
	/// </summary>
	public partial class SystemSettings : ObservableObject, IDeepCloneable<SystemSettings>
	{
		private CultureInfo defaultLanguage;
		
		private bool isSingleInstance;
		private bool isDefaultModuleSet = false;
		private string defaultModuleName = string.Empty;

		private Int32 defaultExitOption = 0;

		private bool autoUpdateOff = false;

		private string supportEmailAddress = PMConstants.DefaultSupportEmailAddress;

		private List<JogStep> jogSteps;
		private JogStep lastSelectedJogStep;

		private DistanceUnits distanceUnits;

		private uint nextUpdatePromt;

		/// <summary>
		/// Dirty becomes true when any tracked setter changes a value. Because each setter ORs into
		/// it, a later no-op assignment never clears it; only code with internal access can reset
		/// it.
		/// </summary>
		public bool Dirty { get; internal set; }

		public uint NextUpdatePromt
		{
			get { return nextUpdatePromt; }
			// Set returns true only when the new value differs from the stored one and raises
			// PropertyChanged in that case. Assigning the same value leaves Dirty unchanged.
			set { Dirty |= Set(() => NextUpdatePromt, ref nextUpdatePromt, value);}
		}

		public DistanceUnits DistanceUnits
		{
			get { return distanceUnits; }
			set { Dirty |= Set(() => DistanceUnits, ref distanceUnits, value); }
		}

		public JogStep LastSelectedJogStep
		{
			get { return lastSelectedJogStep; }
			// The selected step is compared by JogStep equality, so re-selecting an equal step is
			// not a change.
			set { Dirty |= Set(() => LastSelectedJogStep, ref lastSelectedJogStep, value); }
		}

		public List<JogStep> JogSteps
		{
			get { return jogSteps; }
			// Set compares the list reference, not its contents. Adding, removing or editing steps
			// in the existing list neither marks the settings dirty nor raises a change
			// notification; assign a new list for that.
			set { Dirty |= Set(() => JogSteps, ref jogSteps, value); }
		}

		/// <summary>
		/// Gets or sets the support email address for the system. Note that if the support email address is 
		/// set to be an empty value e.g. string.Empty, it will always be set to the value of 
		/// <see cref="PMConstants.DefaultSupportEmailAddress"/>
		/// </summary>
		/// <value>
		/// The support email address.
		/// </value>
		public string SupportEmailAddress
		{
			get { return supportEmailAddress; }
			set
			{
				// Ensure that we don't get set to an empty string
				if (string.Equals(value, string.Empty, StringComparison.OrdinalIgnoreCase))
				{
					value = PMConstants.DefaultSupportEmailAddress;
				}

				// The default substitution must happen before Set, so that clearing the field to
				// empty counts as a change only when the stored address actually differs from the
				// default.
				Dirty |= Set(() => SupportEmailAddress, ref supportEmailAddress, value);
			}
		}

		public bool AutoUpdateOff
		{
			get { return autoUpdateOff; }
			set { Dirty |= Set(() => AutoUpdateOff, ref autoUpdateOff, value); }
		}

		public int DefaultExitOption
		{
			get { return defaultExitOption; }
			set
			{
				// Only 0 and 1 are kept; any other value, such as -3 or 2, is stored as 1, so a
				// bad persisted value falls back to option 1 rather than being rejected.
				if (value < 0 || (value > 1))
				{
					value = 1;
				}

				Dirty |= Set(() => DefaultExitOption, ref defaultExitOption, value);
			}
		}

		/// <summary>
		/// Gets or sets the name of the default module that should be entered upon application startup
		/// </summary>
		/// <value>
		/// The default module.
		/// </value>
		public string DefaultModuleName
		{
			get { return defaultModuleName; }
			set { Dirty |= Set(() => DefaultModuleName, ref defaultModuleName, value); }
		}

		/// <summary>
		/// Gets or sets a value indicating whether the default module is set.
		/// </summary>
		/// <value>
		///   <c>true</c> if the default module is set; otherwise, <c>false</c>.
		/// </value>
		public bool IsDefaultModuleSet
		{
			get { return isDefaultModuleSet; }
			set { Dirty |= Set(() => IsDefaultModuleSet, ref isDefaultModuleSet, value); }
		}

		/// <summary>
		/// Denotes whether the application should use a single instance of the executable. If set,
		/// it allows only a single instance of the executable to run, and then allows the running instance
		/// to return to the foreground after a subsequent and final execution of the RenbeTec executable.
		/// </summary>
		public bool IsSingleInstance
		{
			get { return isSingleInstance; }
			set { Dirty |= Set(() => IsSingleInstance, ref isSingleInstance, value); }
		}

		/// <summary>
		/// This defines the culture with which country resources should attempt to load.
		/// If set to <code>null</code> or to <code>CultureInfo.CurrentUICulture</code>
		/// it will use the program's default.
		/// </summary>
		/// <remarks>
		/// This is a <code>CultureInfo</code> object from CurrentUICulture, in .Net Framework
		/// this will generate a new instance of CultureInfo with the current application
		/// resource's culture... which by default is set to 'null'.  We should make SURE
		/// that the instance of CurrentUICulture that we use is not by reference, or by proxy
		/// the application's resource defaults will be set to that which the user sets.  That
		/// is, we're confirming that we aren't localizing the application.
		/// </remarks>
		/// http://msdn.microsoft.com/en-us/library/windows/apps/xaml/system.windows.frameworkelement.language.aspx
		/// http://msdn.microsoft.com/en-us/library/system.threading.thread.currentuiculture.aspx
		/// http://msdn.microsoft.com/en-on/library/system.globalization.cultureinfo.aspx#Anchor_3
		public CultureInfo DefaultLanguage
		{
			get { return defaultLanguage; }
			set { Dirty |= Set(() => DefaultLanguage, ref defaultLanguage, value); }
		}

		public SystemSettings DeepClone()
		{
			// The copy is built by the copying constructor, so its result, including Dirty,
			// follows from that constructor.
			return new SystemSettings(this);
		}
	}
}
