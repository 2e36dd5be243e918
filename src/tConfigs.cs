/*
 * Stores one named numeric setting per company as an Item, Value and Explain row.
 */
namespace Salary
{
    public partial class tConfigs
    {
        public string Item { get; set; }
        public long Value { get; set; }
        public string Explain { get; set; }
        public int CompanyId { get; set; }
    }
}
