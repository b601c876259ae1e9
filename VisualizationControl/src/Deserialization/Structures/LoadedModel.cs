using VisualizationControl;

namespace Visualization.Deserialization.Structures
{
    /// <summary>
    /// Fronts the one VisualizationData that holds the loaded model. CmdTrajectory reads its records
    /// through here; the Deserializer puts a new VisualizationData here for each model.
    /// </summary>
    internal static class LoadedModel
    {
        internal static volatile VisualizationData data = new VisualizationData();

        public static int itemsLoaded => data.itemsLoaded;

        public static int[] offsetsCmdTraj => data.offsetsCmdTraj;

        public static FragmentedBufferByte dataArray => data.dataArray;
    }
}
