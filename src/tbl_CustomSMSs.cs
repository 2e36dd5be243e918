/*
 * Holds one custom SMS record with a title, text and explanation, tied to an SMSTypes entry
 * through fkTypeId.
 */
namespace Salary
{
    public partial class tbl_CustomSMSs
    {
        public int pkId { get; set; }
        public string Title { get; set; }
        public string Text { get; set; }
        public string Explain { get; set; }
        public int fkTypeId { get; set; }
    
        public virtual SMSTypes SMSTypes { get; set; }
    }
}
