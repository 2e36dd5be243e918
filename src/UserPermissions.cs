/*
 * Permission record with an Id, two text fields and the PermissionOfUser links that attach it to
 * users.
 */
namespace Salary
{
    using System.Collections.Generic;
    
    public partial class UserPermissions
    {
        /// <summary>
        /// The link collection starts as an empty HashSet, so it is never null on a new instance.
        /// </summary>
        public UserPermissions()
        {
            this.PermissionOfUser = new HashSet<PermissionOfUser>();
        }
    
        public int Id { get; set; }
        public string Description { get; set; }
        public string Explain { get; set; }
    
        public virtual ICollection<PermissionOfUser> PermissionOfUser { get; set; }
    }
}
