namespace Ui.Models
{
    /// <summary>
    /// Two-letter names of the languages the views are shown in.
    /// </summary>
    public static class ViewLanguages
    {
        public const string En = "en";
        public const string Ru = "ru";
    }
}
