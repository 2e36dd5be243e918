namespace Salary.Models.SepidarOffline
{
    /// <summary>
    /// Item row of Sepidar (INV.Item). Only the columns copied to SepidarOnline.tItem are kept.
    /// </summary>
    public class Item
    {
        public int ItemID { get; set; }
        public string Code { get; set; }
        public string Title { get; set; }
        public bool IsActive { get; set; }
    }
}
