/*
 * A titled string value kept for one user, with a navigation property to that user.
 */
namespace Salary
{
    public partial class UserVariables
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public string Title { get; set; }
        public string Value { get; set; }
    
        public virtual Users Users { get; set; }
    }
}
