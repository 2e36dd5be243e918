/*
 * An account number's text and the customer it belongs to.
 */
namespace Salary
{
    public partial class AccountNumbers
    {
        public int Id { get; set; }
        public string Text { get; set; }
    
        public virtual customers customers { get; set; }
    }
}
