/*
 * User row loaded by the login window. pkId is the value saved in settings, and Company is
 * compared with tCompany.Id to filter the user list.
 */
namespace Salary
{
    using System.Collections.Generic;
    
    public partial class Users
    {
        /// <summary>
        /// Both link collections start empty rather than null.
        /// </summary>
        public Users()
        {
            this.PermissionOfUser = new HashSet<PermissionOfUser>();
            this.UserVariables = new HashSet<UserVariables>();
        }
    
        public int pkId { get; set; }
        public string Username { get; set; }
        public string GoogleAutheticatorKey { get; set; }
        public string FullName { get; set; }
        public string Phone { get; set; }
        public int Company { get; set; }
        public string NationalNo { get; set; }
        public byte[] RowVersion { get; set; }
    
        public virtual ICollection<PermissionOfUser> PermissionOfUser { get; set; }
        public virtual tCompany tCompany { get; set; }
        public virtual ICollection<UserVariables> UserVariables { get; set; }
    }
}
