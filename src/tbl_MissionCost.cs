/*
 * Records a mission cost for one person in a given year and month, with an explanation, and ties
 * it to both a person and a presence record.
 */
namespace Salary
{
    public partial class tbl_MissionCost
    {
        public int Id { get; set; }
        public int Year { get; set; }
        public int Month { get; set; }
        public int PersonId { get; set; }
        /// <summary>
        /// Cost is an int, unlike the long amounts used for loans and payments.
        /// </summary>
        public int Cost { get; set; }
        public string Explain { get; set; }
        public int PresencesId { get; set; }
        public byte[] RowVersion { get; set; }
    
        public virtual tbl_Presences tbl_Presences { get; set; }
        public virtual tbl_Persons tbl_Persons { get; set; }
    }
}
