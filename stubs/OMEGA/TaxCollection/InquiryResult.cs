// Stand-in for the OMEGA library: OMEGA.TaxCollection.InquiryResult, written from the project's
// callers; the identifiers of a sent invoice, and the state and errors an inquiry fills in.
using System.Collections.Generic;

namespace OMEGA.TaxCollection
{
    public class InquiryResult
    {
        public string RefrenceNumber { get; set; }

        public string TaxId { get; set; }

        public string UID { get; set; }

        public InquerySatatus Status { get; set; }

        public List<(string Code, string Message)> Errors { get; } = new List<(string Code, string Message)>();
    }
}
