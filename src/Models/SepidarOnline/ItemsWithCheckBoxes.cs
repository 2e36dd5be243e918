/*
 * Adds a selectable flag to tItem for checkbox-style item lists.
 */
namespace Salary.Models.SepidarOnline
{
    class ItemsWithCheckBoxes : tItem
    {
        public bool IsSelected { get; set; }
    }
}
