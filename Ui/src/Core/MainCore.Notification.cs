namespace Ui.Core
{
    public partial class MainCore
    {
        /// <summary>
        /// The notification texts that the core acts on, as the view models, the packet handler and
        /// the side-channel clients raise them.
        /// </summary>
        private static class Notification
        {
            /// <summary>
            /// The G-code panel asks for a new G-code: the external editor, started with no file.
            /// </summary>
            internal const string CreateNewGCode = "CreateNewGCode";

            /// <summary>
            /// The G-code panel asks for its loaded file in the editor, shown again once saved.
            /// </summary>
            internal const string EditGCode = "EditGCode";

            /// <summary>
            /// The G-code panel asks for a file to open.
            /// </summary>
            internal const string OpenFileDialog = "OpenFileDialog";

            /// <summary>
            /// The G-code panel asks to open its file again without the cache.
            /// </summary>
            internal const string InvalidateCache = "InvalidateCache";

            /// <summary>
            /// A file was dropped on the G-code panel.
            /// </summary>
            internal const string UpdateGCodeRecent = "UpdateGCodeRecent";

            /// <summary>
            /// G-code text was dropped on the G-code panel.
            /// </summary>
            internal const string UpdateGCodeText = "UpdateGCodeText";

            /// <summary>
            /// The G-code panel asks for the recent files.
            /// </summary>
            internal const string RecentFilesSubmenu = "RecentFilesSubmenu";

            /// <summary>
            /// The packet handler asks for the server's G-code and model.
            /// </summary>
            internal const string HandleRenderingData = "HandleRenderingData";

            /// <summary>
            /// A side-channel client lost its connection (render, G-code, model).
            /// </summary>
            internal const string ConnectionFailed = "ConnectionFailed";
            internal const string StatusConnectionFailed = "StatusConnectionFailed";
            internal const string ModelConnectionFailed = "ModelConnectionFailed";

            /// <summary>
            /// The preview's visualization is ready for the model.
            /// </summary>
            internal const string Receive3DModel = "Visualization is ready";
        }
    }
}
