/*
 * Entity with an integer Id and a description, linked to many SentLetters records through a
 * navigation collection.
 */
using System.Collections.Generic;

namespace Salary.Models
{
    public class ConfidentialityLevel
    {
        public ConfidentialityLevel()
        {
            // A new instance starts with an empty set, so the collection is not null.
            SentLetters = new HashSet<SentLetters>();
        }

        public int Id { get; set; }
        public string Description { get; set; }

        public virtual ICollection<SentLetters> SentLetters { get; set; }
    }
}
