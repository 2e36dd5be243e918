/*
 * Overrides the minimum insurance daily wage for one person in one year.
 */
namespace Salary
{
    public partial class tPartTimePersonsMinWage
    {
        public int PersonId { get; set; }
        public decimal MinInsuranceDailyWage { get; set; }
        public int Year { get; set; }
    
        public virtual tbl_Persons tbl_Persons { get; set; }
    }
}
