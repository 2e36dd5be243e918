/*
 * Payment record with a long Amount, an optional Date and BankId, and the person and company it
 * belongs to.
 */
namespace Salary
{
    using System;

    public partial class vPayments
    {
        public int PersonalNumber { get; set; }
        public string FullName { get; set; }
        public long Amount { get; set; }
        public Nullable<System.DateTime> Date { get; set; }
        public int CompanyId { get; set; }
        public string Explain { get; set; }
        public string AccountNo { get; set; }
        public Nullable<int> BankId { get; set; }
        public int PersonId { get; set; }
    }
}
