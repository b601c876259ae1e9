namespace Visualization.Deserialization.Structures
{
    /// <summary>
    /// Bounds of the model as the server sends them ahead of the trajectory (see
    /// VisualizationData.LoadModelInfo): minX..maxZ over every move, noTr_ over the moves that are
    /// not traverses.
    /// </summary>
    public struct ModelInfo
    {
        public float minX;
        public float minY;
        public float minZ;
        public float maxX;
        public float maxY;
        public float maxZ;

        public float noTr_minX;
        public float noTr_minY;
        public float noTr_minZ;
        public float noTr_maxX;
        public float noTr_maxY;
        public float noTr_maxZ;
    }
}
