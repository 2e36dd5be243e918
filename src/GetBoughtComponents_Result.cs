namespace Salary
{
    /// <summary>
    /// Rows for the component picker of AddService; no caller reads a column yet.
    /// </summary>
    public partial class GetBoughtComponents_Result
    {
    }
}
