/*
 * Entity Framework database-first context that exposes the existing tables and views as DbSet
 * properties and two model functions as composable queries. The connection string named
 * WorkTimeDatabaseEntities is read from configuration and must carry the model metadata, because
 * code-first model building is switched off. CalcLeaves and DisplaySalaries build Entity SQL
 * queries against that model, so they only work once the context has been constructed with that
 * configuration.
 */
namespace Salary
{
    using System;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Core.Objects;
    using System.Linq;

    public class WorkTimeDatabaseEntities : DbContext
    {
        /// <summary>
        /// The "name=" form makes DbContext look the entry up in the application config and throw
        /// if it is missing, instead of falling back to a database chosen by convention.
        /// </summary>
        public WorkTimeDatabaseEntities()
            : base("name=WorkTimeDatabaseEntities")
        {
        }
    
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Reaching this method means EF tried to build the model from the classes, which
            // happens only when the connection string lacks model metadata; throwing stops a wrong
            // mapping from being used.
            throw new UnintentionalCodeFirstException();
        }
    
        /// <summary>
        /// Each set is queried through its entity type; queries run against the database only when
        /// enumerated or materialised.
        /// </summary>
        public virtual DbSet<Months> Months { get; set; }
        public virtual DbSet<tbl_Holidays> tbl_Holidays { get; set; }
        public virtual DbSet<tbl_Loan> tbl_Loan { get; set; }
        public virtual DbSet<tbl_Presences> tbl_Presences { get; set; }
        public virtual DbSet<tbl_WorkerType> tbl_WorkerType { get; set; }
        public virtual DbSet<tbl_WorkShift> tbl_WorkShift { get; set; }
        public virtual DbSet<tbl_WorkTypes> tbl_WorkTypes { get; set; }
        public virtual DbSet<tbl_cardsReads> tbl_cardsReads { get; set; }
        public virtual DbSet<View_cardGrouped> View_cardGrouped { get; set; }
        public virtual DbSet<tbl_Payments> tbl_Payments { get; set; }
        public virtual DbSet<View_Salaries> View_Salaries { get; set; }
        public virtual DbSet<tbl_InsuranceType> tbl_InsuranceType { get; set; }
        public virtual DbSet<tbl_MissionCost> tbl_MissionCost { get; set; }
        public virtual DbSet<tbl_DashMission> tbl_DashMission { get; set; }
        public virtual DbSet<Tbl_missions> Tbl_missions { get; set; }
        public virtual DbSet<vInsuranceTotal> vInsuranceTotal { get; set; }
        public virtual DbSet<vInsurance> vInsurance { get; set; }
        public virtual DbSet<tJobs> tJobs { get; set; }
        public virtual DbSet<tSex> tSex { get; set; }
        public virtual DbSet<tBankAccounts> tBankAccounts { get; set; }
        public virtual DbSet<tBanks> tBanks { get; set; }
        public virtual DbSet<tbl_Persons> tbl_Persons { get; set; }
        public virtual DbSet<View_Dept> View_Dept { get; set; }
        public virtual DbSet<tSubMissions> tSubMissions { get; set; }
        public virtual DbSet<tSubMissionTypes> tSubMissionTypes { get; set; }
        public virtual DbSet<tAgreements> tAgreements { get; set; }
        public virtual DbSet<tPrincipals> tPrincipals { get; set; }
        public virtual DbSet<vSubInsurance> vSubInsurance { get; set; }
        public virtual DbSet<vInsuraceAgreementTotal> vInsuraceAgreementTotal { get; set; }
        public virtual DbSet<vSubInsuranceTotal> vSubInsuranceTotal { get; set; }
        public virtual DbSet<vPayments> vPayments { get; set; }
        public virtual DbSet<vSalaryPayment> vSalaryPayment { get; set; }
        public virtual DbSet<vSalaryList> vSalaryList { get; set; }
        public virtual DbSet<tConfigs> tConfigs { get; set; }
        public virtual DbSet<tSubInsurance> tSubInsurance { get; set; }
        public virtual DbSet<tInsurance> tInsurance { get; set; }
        public virtual DbSet<tInsuranceFiles> tInsuranceFiles { get; set; }
        public virtual DbSet<vAllWorkDataBaseSoftware> vAllWorkDataBaseSoftware { get; set; }
        public virtual DbSet<vSalaryDetail> vSalaryDetail { get; set; }
        public virtual DbSet<tbl_Salaries> tbl_Salaries { get; set; }
        public virtual DbSet<tPersonPhoto> tPersonPhoto { get; set; }
        public virtual DbSet<Tax> Tax { get; set; }
        public virtual DbSet<vTax> vTax { get; set; }
        public virtual DbSet<vTaxCompute> vTaxCompute { get; set; }
        public virtual DbSet<vTaxTotal> vTaxTotal { get; set; }
        public virtual DbSet<tPartTimePersonsMinWage> tPartTimePersonsMinWage { get; set; }
    
        /// <summary>
        /// The attribute binds this method to the CalcLeaves function in the
        /// WorkTimeDatabaseEntities model, so it can also be used inside a LINQ to Entities query.
        /// </summary>
        [DbFunction("WorkTimeDatabaseEntities", "CalcLeaves")]
        public virtual IQueryable<CalcLeaves_Result> CalcLeaves(Nullable<int> fkPersonID, Nullable<int> year, Nullable<int> month)
        {
            // A null argument still needs a typed parameter: the typeof(int) overload declares an
            // int parameter with no value, which reaches the function as NULL. For example,
            // CalcLeaves(5, null, 3) sends fkPersonID 5, Year NULL and Month 3.
            var fkPersonIDParameter = fkPersonID.HasValue ?
                new ObjectParameter("fkPersonID", fkPersonID) :
                new ObjectParameter("fkPersonID", typeof(int));
    
            var yearParameter = year.HasValue ?
                new ObjectParameter("Year", year) :
                new ObjectParameter("Year", typeof(int));
    
            var monthParameter = month.HasValue ?
                new ObjectParameter("Month", month) :
                new ObjectParameter("Month", typeof(int));
    
            // The names given to the three ObjectParameters must match the @ names in this Entity
            // SQL text. The returned IQueryable is deferred, so nothing runs until the caller
            // enumerates or further composes it.
            return ((IObjectContextAdapter)this).ObjectContext.CreateQuery<CalcLeaves_Result>("[WorkTimeDatabaseEntities].[CalcLeaves](@fkPersonID, @Year, @Month)", fkPersonIDParameter, yearParameter, monthParameter);
        }
    
        [DbFunction("WorkTimeDatabaseEntities", "DisplaySalaries")]
        public virtual IQueryable<DisplaySalaries_Result> DisplaySalaries()
        {
            // Takes no parameters; like CalcLeaves, the result is a deferred query that runs on
            // enumeration.
            return ((IObjectContextAdapter)this).ObjectContext.CreateQuery<DisplaySalaries_Result>("[WorkTimeDatabaseEntities].[DisplaySalaries]()");
        }
    }
}
