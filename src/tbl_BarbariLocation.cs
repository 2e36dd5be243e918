/*
 * Stores a place's name and phone with the IsSendLocation flag.
 */
namespace Salary
{
    public class tbl_BarbariLocation
    {
        public int pkId { get; set; }
        public string PlaceName { get; set; }
        public string PlacePhone { get; set; }
        public bool IsSendLocation { get; set; }
    }
}
