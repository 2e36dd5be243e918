/*
 * Partial entity class; this part holds only its integer Id key.
 */
namespace Salary
{
    public partial class FormalGoodsSepidar
    {
        public int Id { get; set; }
    }
}
