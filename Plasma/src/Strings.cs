namespace Plasma
{
    /// <summary>
    /// Texts of the plasma module's messages and generated names.
    /// </summary>
    internal static class Strings
    {
        internal const string PresetViewModel_NewPresetName = "Preset";
        internal const string PresetViewModel_NewPresetNameSeparator = " ";
        internal const string PresetViewModel_NewPresetNameDateFormat = "yyyy-MM-dd HH-mm-ss";
        internal const string PresetViewModel_Preset_CuttingParameterChanged_Processing_0__cutting_parameter_s = "Processing {0} cutting parameter(s).";
        internal const string PresetViewModel_Preset_CuttingParameterChanged_Processed_0__cutting_parameter_s_for_1__Preset_s = "Processed {0} cutting parameter(s) for {1} preset(s).";
    }
}
