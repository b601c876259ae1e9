namespace Ui.Helpers
{
    /// <summary>
    /// The resource keys the missing-resources report looks for, one public static property each;
    /// none is listed yet.
    /// </summary>
    public static class RMap
    {
    }
}
