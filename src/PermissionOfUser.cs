/*
 * Joins one user to one permission by id, with IsActive to switch the grant on or off and links to
 * both records.
 */
namespace Salary
{
    public class PermissionOfUser
    {
        public int Id { get; set; }
        public int fkUserId { get; set; }
        public int fkPermission { get; set; }
        public bool IsActive { get; set; }
        public byte[] RowVersion { get; set; }
    
        public virtual UserPermissions UserPermissions { get; set; }
        public virtual Users Users { get; set; }
    }
}
