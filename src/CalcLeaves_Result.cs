namespace Salary
{
    /// <summary>
    /// No caller reads a column of this result yet.
    /// </summary>
    public partial class CalcLeaves_Result
    {
    }
}
