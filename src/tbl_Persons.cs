/*
 * Entity of an employee row: its scalar columns, navigations to the job, shift, worker type, sex,
 * default account and photo, and collections of the person's dependent rows. The constructor
 * starts every collection as an empty HashSet, so code can add related rows to a new person before
 * it is saved.
 */
namespace Salary
{
    using System;
    using System.Collections.Generic;
    
    public partial class tbl_Persons
    {
        public tbl_Persons()
        {
            this.tBankAccounts = new HashSet<tBankAccounts>();
            this.tbl_Presences = new HashSet<tbl_Presences>();
            this.tbl_Loan = new HashSet<tbl_Loan>();
            this.tbl_Payments = new HashSet<tbl_Payments>();
            this.tbl_MissionCost = new HashSet<tbl_MissionCost>();
            this.tbl_DashMission = new HashSet<tbl_DashMission>();
            this.Tbl_missions = new HashSet<Tbl_missions>();
            this.tbl_cardsReads = new HashSet<tbl_cardsReads>();
            // There are two tbl_cardsReads collections because that entity refers to a person
            // through two separate associations, and each collection follows one of them.
            this.tbl_cardsReads1 = new HashSet<tbl_cardsReads>();
            this.tInsurance = new HashSet<tInsurance>();
            this.Tax = new HashSet<Tax>();
            this.tPartTimePersonsMinWage = new HashSet<tPartTimePersonsMinWage>();
        }
    
        /// <summary>
        /// pkID is the key that dependent rows such as tbl_Presences refer to as fkPerson;
        /// PersonalNumber is a separate column of its own.
        /// </summary>
        public int pkID { get; set; }
        public int PersonalNumber { get; set; }
        public string Name { get; set; }
        public string Family { get; set; }
        public string FullName { get; set; }
        public System.DateTime DateOfBirth { get; set; }
        public System.DateTime EntranceDate { get; set; }
        public string Mobile { get; set; }
        public bool HasMobile { get; set; }
        public string Password { get; set; }
        public int CompanyId { get; set; }
        public bool IsActive { get; set; }
        /// <summary>
        /// ComputeIncentiveLeave is the only nullable flag, so a person's row may leave it unset,
        /// while every other flag must be true or false.
        /// </summary>
        public Nullable<bool> ComputeIncentiveLeave { get; set; }
        public bool HasUnemploymentInsurance { get; set; }
        /// <summary>
        /// JobId, WorkShiftId, WorkerTypeId and SexId are non-nullable ints behind the tJobs,
        /// tbl_WorkShift, tbl_WorkerType and tSex navigations below, so every person carries one of
        /// each.
        /// </summary>
        public int JobId { get; set; }
        public int WorkShiftId { get; set; }
        public int WorkerTypeId { get; set; }
        public int SexId { get; set; }
        /// <summary>
        /// Id of the account salaries are paid to; tBankAccounts1 is the same account as a
        /// navigation.
        /// </summary>
        public Nullable<int> DefaultBankAccount { get; set; }
        public byte[] RowVersion { get; set; }
    
        public virtual tJobs tJobs { get; set; }
        public virtual tbl_WorkShift tbl_WorkShift { get; set; }
        public virtual tbl_WorkerType tbl_WorkerType { get; set; }
        public virtual tSex tSex { get; set; }
        /// <summary>
        /// This collection holds the accounts tied to the person; the single tBankAccounts1
        /// navigation is separate from it and stays null when DefaultBankAccount is null.
        /// </summary>
        public virtual ICollection<tBankAccounts> tBankAccounts { get; set; }
        public virtual tBankAccounts tBankAccounts1 { get; set; }
        public virtual ICollection<tbl_Presences> tbl_Presences { get; set; }
        public virtual ICollection<tbl_Loan> tbl_Loan { get; set; }
        public virtual ICollection<tbl_Payments> tbl_Payments { get; set; }
        public virtual ICollection<tbl_MissionCost> tbl_MissionCost { get; set; }
        public virtual ICollection<tbl_DashMission> tbl_DashMission { get; set; }
        public virtual ICollection<Tbl_missions> Tbl_missions { get; set; }
        public virtual ICollection<tbl_cardsReads> tbl_cardsReads { get; set; }
        public virtual ICollection<tbl_cardsReads> tbl_cardsReads1 { get; set; }
        public virtual ICollection<tInsurance> tInsurance { get; set; }
        public virtual ICollection<Tax> Tax { get; set; }
        public virtual ICollection<tPartTimePersonsMinWage> tPartTimePersonsMinWage { get; set; }
        public virtual tPersonPhoto tPersonPhoto { get; set; }
    }
}
