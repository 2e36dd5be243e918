/*
 * Partial entity class; this part holds only its integer Id key.
 */
namespace Salary
{
    public partial class FormalGoodsUnitOfMeasurement
    {
        public int Id { get; set; }
    }
}
