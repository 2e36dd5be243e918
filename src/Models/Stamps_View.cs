/*
 * Stamp row reduced to id, description, company and the delete flag, without any image data.
 */
namespace Salary.Models
{
    public class Stamps_View
    {
        public int StampId { get; set; }
        public string Description { get; set; }
        public int Company { get; set; }
        public bool IsDeleted { get; set; }
    }
}
