/*
 * Models one stored cheque row with foreign keys to its customer and cheque book, the matching
 * linked objects, and nullable flags for passing, warranty and three notification stages.
 */
using System;

namespace Salary
{
    public class Cheques
    {
        public int pkId { get; set; }
        public string Name { get; set; }
        public string NationalNo { get; set; }
        public long Amount { get; set; }
        public DateTime Date { get; set; }
        public int fkCustomerId { get; set; }
        public string Explain { get; set; }
        public DateTime IssueDate { get; set; }
        public int fkChequeBookId { get; set; }
        public bool? IsPassed { get; set; }
        public bool? IsTwoDayBeforeSentNotify { get; set; }
        public bool? IsOneDayBeforeSentNotify { get; set; }
        public bool? IsSentNotify { get; set; }

        public bool? IsWarranty { get; set; }

        /// <summary>
        /// A version stamp kept with the row, so a change made elsewhere can be told apart from
        /// this copy.
        /// </summary>
        public byte[] RowVersion { get; set; }

        /// <summary>
        /// Virtual, so a derived type can override it, for example to load the related cheque book
        /// on first access.
        /// </summary>
        public virtual ChequeBooks ChequeBooks { get; set; }
        public virtual customers customers { get; set; }
    }
}
