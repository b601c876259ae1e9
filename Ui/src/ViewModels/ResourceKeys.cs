using System.Windows;

namespace Ui.ViewModels
{
    /// <summary>
    /// Keys of the message box texts that the macro settings look up.
    /// </summary>
    internal static class ApplicationResourceStringNames
    {
        public const string MsgBoxCaptionDelete = nameof(MsgBoxCaptionDelete);

        public const string MsgBoxCaptionInformation = nameof(MsgBoxCaptionInformation);

        public const string MsgBoxCaptionNotAvailable = nameof(MsgBoxCaptionNotAvailable);

        public const string MsgBoxCaptionReset = nameof(MsgBoxCaptionReset);

        public const string MsgBoxCaptionWarning = nameof(MsgBoxCaptionWarning);

        public const string MsgBoxTextBrainExists = nameof(MsgBoxTextBrainExists);

        public const string MsgBoxTextBrainTemplateExists = nameof(MsgBoxTextBrainTemplateExists);

        public const string MsgBoxTextDeleteBrainPermanently = nameof(MsgBoxTextDeleteBrainPermanently);

        public const string MsgBoxTextDeletePermanently = nameof(MsgBoxTextDeletePermanently);

        public const string MsgBoxTextMacroTemplateExists = nameof(MsgBoxTextMacroTemplateExists);

        public const string MsgBoxTextNotAvailableBrain = nameof(MsgBoxTextNotAvailableBrain);

        public const string MsgBoxTextNotAvailableMacro = nameof(MsgBoxTextNotAvailableMacro);

        public const string MsgBoxTextNotChangeableElement = nameof(MsgBoxTextNotChangeableElement);

        public const string MsgBoxTextPressSaveToSave = nameof(MsgBoxTextPressSaveToSave);

        public const string MsgBoxTextResetAll = nameof(MsgBoxTextResetAll);

        public const string MsgBoxTextResetToDefault = nameof(MsgBoxTextResetToDefault);
    }

    /// <summary>
    /// Keys of the message texts that the tool table looks up.
    /// </summary>
    internal static class ApplicationWindows
    {
        public const string ResourceDialogTitleInformation = nameof(ResourceDialogTitleInformation);

        public const string ResourceKeyFileLoadInfo = nameof(ResourceKeyFileLoadInfo);

        public const string ResourceKeyFileLoadSizeError = nameof(ResourceKeyFileLoadSizeError);

        public const string ResourceKeyFileSaveFailed = nameof(ResourceKeyFileSaveFailed);

        public const string ResourceKeyFileSaveInfo = nameof(ResourceKeyFileSaveInfo);

        public const string ResourceTooltablePocketLimitMessage = nameof(ResourceTooltablePocketLimitMessage);
    }

    /// <summary>
    /// Keys of the module names and warnings that the visual state looks up.
    /// </summary>
    internal static class Resource
    {
        public const string Empty = nameof(Empty);

        public const string LaserSimple = nameof(LaserSimple);

        public const string Lathe = nameof(Lathe);

        public const string Miller = nameof(Miller);

        public const string ModuleIsNotLicensedWarning = nameof(ModuleIsNotLicensedWarning);

        public const string ServerAndClientModesAreNotMatchWarning = nameof(ServerAndClientModesAreNotMatchWarning);
    }

    /// <summary>
    /// Captions of the server and client messages, from the language dictionaries.
    /// </summary>
    internal static class ResourceHandler
    {
        public static string ClientErrorCaption => Application.Current.TryFindResource(nameof(ClientErrorCaption)) as string;

        public static string ServerErrorCaption => Application.Current.TryFindResource(nameof(ServerErrorCaption)) as string;
    }

    /// <summary>
    /// Texts of the busy message shown while the machine adjusts its position.
    /// </summary>
    internal static class ClientStringConstants
    {
        public const string AdjustPositionDescription = "The machine is moving to the adjusted position.";

        public const string AdjustingPositionLabel = "Adjusting position";
    }

    /// <summary>
    /// Texts of the main window and settings messages, from the language dictionaries.
    /// </summary>
    internal static class AppResources
    {
        public static string CustomReportTemplateFolder => Application.Current.TryFindResource(nameof(CustomReportTemplateFolder)) as string;

        public static string SrvFileErrorMessage => Application.Current.TryFindResource(nameof(SrvFileErrorMessage)) as string;

        public static string ToZeroConfirm => Application.Current.TryFindResource(nameof(ToZeroConfirm)) as string;

        public static string ToZeroMsg => Application.Current.TryFindResource(nameof(ToZeroMsg)) as string;

        public static string UpdateAvailableTitle => Application.Current.TryFindResource(nameof(UpdateAvailableTitle)) as string;

        public static string UpdateRestartMessage => Application.Current.TryFindResource(nameof(UpdateRestartMessage)) as string;

        public static string UpdateWhileMachineBusyCaption => Application.Current.TryFindResource(nameof(UpdateWhileMachineBusyCaption)) as string;

        public static string UpdateWhileMachineBusyMessage => Application.Current.TryFindResource(nameof(UpdateWhileMachineBusyMessage)) as string;
    }

    /// <summary>
    /// Texts of the settings pages, from the language dictionaries.
    /// </summary>
    internal static class SettingsLocale
    {
        public static string OwnJogType => Application.Current.TryFindResource(nameof(OwnJogType)) as string;
    }
}
