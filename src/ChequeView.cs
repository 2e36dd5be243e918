/*
 * Holds one cheque as plain values. Customer, company and cheque book appear as numbers and text
 * here, where Cheques links them as objects. Its nullable flags leave the passed and warranty
 * states open to being unset.
 */
using System;

namespace Salary
{
    public class ChequeView
    {
        public int pkId { get; set; }
        public string Name { get; set; }
        public string NationalNo { get; set; }
        public long Amount { get; set; }
        public DateTime Date { get; set; }
        public int CustomerNo { get; set; }

        public int customerID { get; set; }

        public string CampanyName { get; set; }
        public string Explain { get; set; }
        public DateTime IssueDate { get; set; }
        public string ChequeBook { get; set; }
        /// <summary>
        /// Null means the passed state was never set, which is distinct from false.
        /// </summary>
        public bool? IsPassed { get; set; }

        public int MasterComanyId { get; set; }


        public bool? IsWarranty { get; set; }
    }
}
