namespace Salary
{
    using System;

    /// <summary>
    /// A person's leave days in a month, as the salary slip shows them.
    /// </summary>
    public partial class CalcLeaves_Result
    {
        public Nullable<double> NormalLeave { get; set; }
        public Nullable<double> WithoutWageLeave { get; set; }
        public Nullable<double> IncentiveLeave { get; set; }
        public Nullable<double> TotalIncentiveLeave { get; set; }
        public Nullable<double> RemindingLeaves { get; set; }
    }
}
