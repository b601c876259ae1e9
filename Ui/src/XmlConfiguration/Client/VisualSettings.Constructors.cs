namespace Ui.XmlConfiguration.Client
{
    public partial class VisualSettings
    {
        /// <summary>
        /// Settings with the defaults given by the field initializers.
        /// </summary>
        public VisualSettings()
        {
        }

        /// <summary>
        /// Copy of <paramref name="obj"/>; the copy starts without unsaved changes.
        /// </summary>
        private VisualSettings(VisualSettings obj)
        {
            mainWindowStyle = obj.mainWindowStyle;
            mainWindowState = obj.mainWindowState;
            forcedRetainedMode = obj.forcedRetainedMode;
            itemSelectionEnabled = obj.itemSelectionEnabled;
            currentTheme = obj.currentTheme;
            disableVisual = obj.disableVisual;
            tabPosition = obj.tabPosition;
            followPath = obj.followPath;
            showGrid = obj.showGrid;
            showCrosshair = obj.showCrosshair;
            showDimensions = obj.showDimensions;
            setSurfaceMode = obj.setSurfaceMode;
            softLimitsColor = CloneMediaColor(obj.softLimitsColor);
            spindleColor = CloneMediaColor(obj.spindleColor);
            rapidColor = CloneMediaColor(obj.rapidColor);
            feedColor = CloneMediaColor(obj.feedColor);
            backgroundColor = CloneMediaColor(obj.backgroundColor);
            startPointColor = CloneMediaColor(obj.startPointColor);
            visualizationQuality = obj.visualizationQuality;
            showStartPoint = obj.showStartPoint;
            showModalState = obj.showModalState;
            showDemultiplexedInputs = obj.showDemultiplexedInputs;
            showDemultiplexedOutputs = obj.showDemultiplexedOutputs;
            showAxisXonWorkTab = obj.showAxisXonWorkTab;
            showAxisYonWorkTab = obj.showAxisYonWorkTab;
            showAxisZonWorkTab = obj.showAxisZonWorkTab;
            showAxisAonWorkTab = obj.showAxisAonWorkTab;
            showAxisBonWorkTab = obj.showAxisBonWorkTab;
            showAxisConWorkTab = obj.showAxisConWorkTab;
            showAxisUonWorkTab = obj.showAxisUonWorkTab;
            showAxisVonWorkTab = obj.showAxisVonWorkTab;
            showAxisWonWorkTab = obj.showAxisWonWorkTab;
            allowForcedHomingAxisA = obj.allowForcedHomingAxisA;
            allowForcedHomingAxisB = obj.allowForcedHomingAxisB;
            allowForcedHomingAxisC = obj.allowForcedHomingAxisC;
            allowForcedHomingAxisX = obj.allowForcedHomingAxisX;
            allowForcedHomingAxisY = obj.allowForcedHomingAxisY;
            allowForcedHomingAxisZ = obj.allowForcedHomingAxisZ;
            allowForcedHomingAxisU = obj.allowForcedHomingAxisU;
            allowForcedHomingAxisV = obj.allowForcedHomingAxisV;
            allowForcedHomingAxisW = obj.allowForcedHomingAxisW;
            isVerticalWindow = obj.isVerticalWindow;
            Dirty = false;
        }
    }
}
