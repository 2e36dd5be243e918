/*
 * Lightweight signer row with only id, title, company and the two flags, leaving out image and SVG
 * data.
 */
namespace Salary.Models
{
    public class Signers_View
    {
        public int SignerId { get; set; }
        public string Title { get; set; }
        public int Comany { get; set; }
        public bool IsDeleted { get; set; }
        public bool IsLetterSigner { get; set; }
    }
}
