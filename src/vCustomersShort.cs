/*
 * Short customer record with id, name, number and MasterComanyId.
 */
namespace Salary
{
    public partial class vCustomersShort
    {
        public int customerID { get; set; }
        public string CampanyName { get; set; }
        public int CustomerNo { get; set; }
        public int MasterComanyId { get; set; }
    }
}
