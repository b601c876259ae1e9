namespace Ui.Enumerations
{
    /// <summary>
    /// Resource keys used as the descriptions of enumeration members.
    /// </summary>
    public static class Description
    {
        public const string ToolNumber = "ToolNumber";
        public const string VisibilityProbingRoundHole = "VisibilityProbingRoundHole";
        public const string VisibilityProbingSquareHole = "VisibilityProbingSquareHole";
        public const string VisibilityProbingSquareWorkpiece = "VisibilityProbingSquareWorkpiece";
        public const string VisibilityProbingRoundWorkpiece = "VisibilityProbingRoundWorkpiece";
    }
}
