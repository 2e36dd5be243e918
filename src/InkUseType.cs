/*
 * Named type with an integer ID.
 */
namespace Salary
{
    public partial class InkUseType
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }
}
