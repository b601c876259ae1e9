/*
 * Holds the string keys that name motion-control signals: motor step, direction and limits;
 * spindle outputs; the I/O multiplexer's address, control and data lines; user inputs and outputs;
 * and probe, emergency-stop and coolant lines. The keys are compile-time constants, so they are
 * copied into any code that uses them. The multiplexer data keys are also gathered into two static
 * sets for membership tests. Several values repeat across groups, so a key string alone does not
 * always tell which group it came from.
 */
using System.Collections.Generic;

namespace Ui.IO
{
	/// <summary>
	///     Helpful constants for motion control signal names
	/// </summary>
	public static class SignalConstants
	{
		// Motor signals
		public const string MotorStepSignalKey = "step";
		/// <summary>
		/// "dir" is also the value of OutSpinPwmDirSignalKey below, so the motor and spindle
		/// direction keys compare equal as strings.
		/// </summary>
		public const string MotorDirSignalKey = "dir";
		public const string MotorEnaSignalKey = "en";
		public const string MotorHomeSignalKey = "home";
		public const string MotorLimLowSignalKey = "low";
		public const string MotorLimMidSignalKey = "mid";
		public const string MotorLimHighSignalKey = "high";

		// Spindle direction outputs of the discrete spindle mode
		public const string SpindleOperateCwSignalKey = "spindle_operate_cw";
		public const string SpindleOperateCcwSignalKey = "spindle_operate_ccw";

		// I/O demultiplexer internal signals
		public const string MuxAddr0SignalKey = "output_multiplexor_addr_0";
		public const string MuxAddr1SignalKey = "output_multiplexor_addr_1";
		public const string MuxAddr2SignalKey = "output_multiplexor_addr_2";
		public const string MuxWriteSignalKey = "output_multiplexor_write";
		public const string MuxResetSignalKey = "output_multiplexor_reset";
		public const string MuxOutTransit0SignalKey = "output_multiplexor_transit_0";
		public const string MuxOutTransit1SignalKey = "output_multiplexor_transit_1";

		// I/O demultiplexer I/O signals
		public const string MuxInp0SignalKey = "input_multiplexed_0";
		public const string MuxInp1SignalKey = "input_multiplexed_1";
		public const string MuxInp2SignalKey = "input_multiplexed_2";
		public const string MuxInp3SignalKey = "input_multiplexed_3";
		public const string MuxInp4SignalKey = "input_multiplexed_4";
		public const string MuxOut0SignalKey = "output_multiplexed_0";
		public const string MuxOut1SignalKey = "output_multiplexed_1";
		public const string MuxOut2SignalKey = "output_multiplexed_2";
		public const string MuxOut3SignalKey = "output_multiplexed_3";
		public const string MuxOut4SignalKey = "output_multiplexed_4";
		/// <summary>
		/// Holds the five multiplexed input keys, numbered 0 to 4. A HashSet gives constant-time
		/// Contains checks. The property is get-only, but the set it returns can still be modified
		/// by callers.
		/// </summary>
		public static HashSet<string> DemuxInputs { get; } = new HashSet<string> {
			MuxInp0SignalKey, MuxInp1SignalKey, MuxInp2SignalKey, MuxInp3SignalKey, MuxInp4SignalKey
		};

		/// <summary>
		/// Holds the five multiplexed output keys, numbered 0 to 4. As with DemuxInputs, the
		/// property is get-only but the set itself is mutable.
		/// </summary>
		public static HashSet<string> DemuxOutputs { get; } = new HashSet<string> {
			MuxOut0SignalKey, MuxOut1SignalKey, MuxOut2SignalKey, MuxOut3SignalKey, MuxOut4SignalKey
		};

		// User I/O signals
		public const string UserInput0SignalKey = "input_user_0";
		public const string UserInput1SignalKey = "input_user_1";
		public const string UserInput2SignalKey = "input_user_2";
		public const string UserInput3SignalKey = "input_user_3";
		public const string UserInput4SignalKey = "input_user_4";
		public const string UserInput5SignalKey = "input_user_5";
		public const string UserInput6SignalKey = "input_user_6";
		public const string UserInput7SignalKey = "input_user_7";
		/// <summary>
		/// There are sixteen user output keys (0 to 15) against only eight user input keys (0 to
		/// 7).
		/// </summary>
		public const string UserOutput0SignalKey = "output_user_0";
		public const string UserOutput1SignalKey = "output_user_1";
		public const string UserOutput2SignalKey = "output_user_2";
		public const string UserOutput3SignalKey = "output_user_3";
		public const string UserOutput4SignalKey = "output_user_4";
		public const string UserOutput5SignalKey = "output_user_5";
		public const string UserOutput6SignalKey = "output_user_6";
		public const string UserOutput7SignalKey = "output_user_7";
		public const string UserOutput8SignalKey = "output_user_8";
		public const string UserOutput9SignalKey = "output_user_9";
		public const string UserOutput10SignalKey = "output_user_10";
		public const string UserOutput11SignalKey = "output_user_11";
		public const string UserOutput12SignalKey = "output_user_12";
		public const string UserOutput13SignalKey = "output_user_13";
		public const string UserOutput14SignalKey = "output_user_14";
		public const string UserOutput15SignalKey = "output_user_15";

		// I/O status signals
		public const string InpProbeSignalKey = "input_probe";
		/// <summary>
		/// The first probe key has no numeric suffix, and the numbering starts at 2 for the second
		/// probe; the emergency-stop keys follow the same pattern.
		/// </summary>
		public const string InpProbe2SignalKey = "input_probe2";
		public const string InpProbe3SignalKey = "input_probe3";
		public const string InpEStopSignalKey = "input_estop";
		public const string InpEStop2SignalKey = "input_estop2";
		/// <summary>
		/// The constant's name says "Stop", but its value is "input_collision".
		/// </summary>
		public const string InpStopSignalKey = "input_collision";

		// Output signals
		public const string OutMistSignalKey = "output_mist";
		public const string OutFloodSignalKey = "output_flood";

		// Spindle signals
		public const string OutSpinPwmCwSignalKey = "cw";
		public const string OutSpinPwmCCwSignalKey = "ccw";
		public const string OutSpinPwmPwmSignalKey = "pwm";
		public const string OutSpinPwmDirSignalKey = "dir";
		/// <summary>
		/// The discrete-mode cw/ccw keys have the same values as the PWM-mode keys just above, so
		/// both spindle modes use identical strings for these signals.
		/// </summary>
		public const string OutSpinDescCwSignalKey = "cw";
		public const string OutSpinDescCCwSignalKey = "ccw";
		public const string InpSpinActiveSignalKey = "input_spindle_active";
	}
}
