/*
 * Holds one motor's settings from the XML configuration as an observable model for data binding.
 * Each settable property stores into a private field and raises PropertyChanged, either through
 * the MvvmLight Set helper or directly. IsSpindleMotor and IsRollgangMotor are derived rather than
 * stored, so the setters of the fields they read raise change notices for them too. A motor is
 * built empty for the serializer, from a periph configuration with one descriptor per motor
 * signal, or as a deep copy through DeepClone, which goes through the copy constructor.
 */
using System.Runtime.CompilerServices;
using Common.Cloneable;
using Common.Helpers.Methods;
using GalaSoft.MvvmLight;
using Ui.IO;
using Ui.IO.Models;


namespace Ui.XmlConfiguration.Models
{
	public partial class ConfigMotor : ObservableObject, IDeepCloneable<ConfigMotor>
	{
		/// <summary>
		/// The seven signal descriptors stay null when the parameterless or id-only constructor is
		/// used. Only the periph constructor fills them, and the copy constructor keeps a null as
		/// null.
		/// </summary>
		private SignalDescriptor _stepSignal;
		private SignalDescriptor _dirSignal;
		private SignalDescriptor _enableSignal;
		private SignalDescriptor _limitLowSignal;
		private SignalDescriptor _limitMiddleSignal;
		private SignalDescriptor _limitHighSignal;
		private SignalDescriptor _homeSignal;
		private int _mappedToAxis;
		private string _motorName;
		private double _homingCorrection;
		private int _dirSwitchDelayUs;
		private double _spu;
		private double _rollgangDiamBase;
		private double _rollgangSpuBase;

		private bool _limitLowGraceful;
		private bool _limitMidGraceful;
		private bool _limitHighGraceful;
		/// <summary>
		/// Readonly, so the id is fixed at construction. There is no setter, and a clone carries
		/// the same id as its source.
		/// </summary>
		private readonly int _motorId;


		/// <summary>
		/// The MvvmLight Set call compares the old and new value with the default equality comparer
		/// and raises PropertyChanged only when they differ. The other Set-based properties below
		/// behave the same way.
		/// </summary>
		public bool LimitLowGraceful
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _limitLowGraceful; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { Set(() => LimitLowGraceful, ref _limitLowGraceful, value); }
		}
		public bool LimitMidGraceful
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _limitMidGraceful; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { Set(() => LimitMidGraceful, ref _limitMidGraceful, value); }
		}
		public bool LimitHighGraceful
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _limitHighGraceful; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { Set(() => LimitHighGraceful, ref _limitHighGraceful, value); }
		}

		public int MotorId
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _motorId;
			}
		}

		public string MotorName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _motorName; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { Set(() => MotorName, ref _motorName, value); }
		}
		public int MappedToAxis
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _mappedToAxis; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Set alone would notify only MappedToAxis. The extra notice keeps bindings on
				// IsSpindleMotor in step, since that flag is read from the same field, and it is
				// raised even when Set found no change.
				Set(() => MappedToAxis, ref _mappedToAxis, value);
				RaisePropertyChanged(() => IsSpindleMotor);
			}
		}

		public bool IsSpindleMotor
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// True only for axis 9: MappedToAxis set to 9 gives true, and any other value,
				// including the default 0, gives false.
				return _mappedToAxis == 9;
			}
		}

		public SignalDescriptor HomeSignal
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _homeSignal; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Unlike the Set-based properties, the signal setters assign and notify without
				// comparing, so assigning the same descriptor again still raises PropertyChanged.
				_homeSignal = value;
				RaisePropertyChanged(() => HomeSignal);
			}
		}

		public SignalDescriptor LimitHighSignal
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _limitHighSignal; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_limitHighSignal = value;
				RaisePropertyChanged(() => LimitHighSignal);
			}
		}

		public SignalDescriptor LimitLowSignal
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _limitLowSignal; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_limitLowSignal = value;
				RaisePropertyChanged(() => LimitLowSignal);
			}
		}
		public SignalDescriptor LimitMiddleSignal
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _limitMiddleSignal; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_limitMiddleSignal = value;
				RaisePropertyChanged(() => LimitMiddleSignal);
			}
		}
		public SignalDescriptor EnableSignal
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _enableSignal; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_enableSignal = value;
				RaisePropertyChanged(() => EnableSignal);
			}
		}

		public SignalDescriptor StepSignal
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _stepSignal; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_stepSignal = value;
				RaisePropertyChanged(() => StepSignal);
			}
		}

		public SignalDescriptor DirSignal
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _dirSignal; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_dirSignal = value;
				RaisePropertyChanged(() => DirSignal);
			}
		}

	
		public double HomingCorrection
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _homingCorrection; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Doubles are compared with the IsApproximatelyEqual helper instead of ==. A value
				// that counts as approximately equal to the stored one is dropped: the field keeps
				// its old value and no notice is raised.
				if (_homingCorrection.IsApproximatelyEqual(value)) return;
				_homingCorrection = value;

				RaisePropertyChanged(() => HomingCorrection);
			}
		}
		public int DirSwitchDelayUs
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _dirSwitchDelayUs; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { Set(() => DirSwitchDelayUs, ref _dirSwitchDelayUs, value); }
		}
		public double Spu
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _spu; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (_spu.IsApproximatelyEqual(value)) return;
				_spu = value;

				RaisePropertyChanged(() => Spu);
			}
		}

		public double RollgangDiamBase
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _rollgangDiamBase; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (_rollgangDiamBase.IsApproximatelyEqual(value)) return;
				_rollgangDiamBase = value;

				RaisePropertyChanged(() => RollgangDiamBase);
				// IsRollgangMotor reads this field, so its notice goes with this one. Both notices
				// are skipped when the value is approximately unchanged.
				RaisePropertyChanged(() => IsRollgangMotor);
			}
		}
		public double RollgangSpuBase
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _rollgangSpuBase; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (_rollgangSpuBase.IsApproximatelyEqual(value)) return;
				_rollgangSpuBase = value;

				RaisePropertyChanged(() => RollgangSpuBase);
				RaisePropertyChanged(() => IsRollgangMotor);
			}
		}

		public bool IsRollgangMotor
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Both bases must be strictly positive: 50 and 200 give true, while 50 and 0, or
				// any negative value, give false. The default of 0 in both fields means a new
				// motor is not a rollgang motor.
				return _rollgangDiamBase > 0 && _rollgangSpuBase > 0;
			}
		}
		/// <summary>
		/// A motor with id 0, as the XML serializer creates it before reading.
		/// </summary>
		public ConfigMotor()
			: this(0)
		{
		}

		public ConfigMotor(int motorId)
		{
			// The other constructors chain here, so the readonly id is assigned in one place.
			_motorId = motorId;
		}

		/// <summary>
		/// A new motor whose signals are the motor periphs of the configuration, on no pin yet.
		/// </summary>
		public ConfigMotor(int motorId, PeriphConfig periphConfig)
			: this(motorId)
		{
			// Each signal is looked up by its key in the MotorPeriphs collection and wrapped in a
			// new descriptor, so motors built this way do not share descriptor instances with each
			// other.
			_stepSignal = new SignalDescriptor(periphConfig.MotorPeriphs.FindPeriph(SignalConstants.MotorStepSignalKey));
			_dirSignal = new SignalDescriptor(periphConfig.MotorPeriphs.FindPeriph(SignalConstants.MotorDirSignalKey));
			_enableSignal = new SignalDescriptor(periphConfig.MotorPeriphs.FindPeriph(SignalConstants.MotorEnaSignalKey));
			_homeSignal = new SignalDescriptor(periphConfig.MotorPeriphs.FindPeriph(SignalConstants.MotorHomeSignalKey));
			_limitLowSignal = new SignalDescriptor(periphConfig.MotorPeriphs.FindPeriph(SignalConstants.MotorLimLowSignalKey));
			_limitMiddleSignal = new SignalDescriptor(periphConfig.MotorPeriphs.FindPeriph(SignalConstants.MotorLimMidSignalKey));
			_limitHighSignal = new SignalDescriptor(periphConfig.MotorPeriphs.FindPeriph(SignalConstants.MotorLimHighSignalKey));
		}

		/// <summary>
		/// A deep copy of another motor.
		/// </summary>
		public ConfigMotor(ConfigMotor other)
			: this(other._motorId)
		{
			// Descriptors are cloned so that edits to the copy's signals do not touch the source,
			// and the null-conditional keeps a missing signal null instead of throwing. Value
			// fields and the name string are copied directly. Fields are written without the
			// property setters, so no PropertyChanged is raised while copying.
			_stepSignal = other._stepSignal?.DeepClone();
			_dirSignal = other._dirSignal?.DeepClone();
			_enableSignal = other._enableSignal?.DeepClone();
			_limitLowSignal = other._limitLowSignal?.DeepClone();
			_limitMiddleSignal = other._limitMiddleSignal?.DeepClone();
			_limitHighSignal = other._limitHighSignal?.DeepClone();
			_homeSignal = other._homeSignal?.DeepClone();
			_mappedToAxis = other._mappedToAxis;
			_motorName = other._motorName;
			_homingCorrection = other._homingCorrection;
			_dirSwitchDelayUs = other._dirSwitchDelayUs;
			_spu = other._spu;
			_rollgangDiamBase = other._rollgangDiamBase;
			_rollgangSpuBase = other._rollgangSpuBase;
			_limitLowGraceful = other._limitLowGraceful;
			_limitMidGraceful = other._limitMidGraceful;
			_limitHighGraceful = other._limitHighGraceful;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ConfigMotor DeepClone()
		{
			// Implements IDeepCloneable by delegating to the copy constructor, the one place that
			// lists the fields to copy. A new field must be added there, or clones will leave it
			// at its default.
			return new ConfigMotor(this);
		}
	}
}
