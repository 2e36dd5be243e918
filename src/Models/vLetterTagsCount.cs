/*
 * A row pairing a tag and company with the tag name and a nullable count, so readers must allow
 * for a missing Count.
 */
using System;

namespace Salary.Models
{
    public class vLetterTagsCount
    {
        public int TagId { get; set; }
        public int CompanyId { get; set; }
        public string Name { get; set; }
        public Nullable<int> Count { get; set; }
    }
}
