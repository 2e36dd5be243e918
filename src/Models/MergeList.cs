/*
 * Plain auto-property record of Id, Title, Value, Type and RowVersion, tied to one SentLetters
 * through fkLetterId, raising no change events.
 */
using System;

namespace Salary.Models
{
    public class MergeList
    {
        public int Id { get; set; }

        public int fkLetterId { get; set; }

        public string Title { get; set; }

        public string Value { get; set; }


        public string Type { get; set; }

        public byte[] RowVersion { get; set; }

        public virtual SentLetters SentLetters { get; set; }

    }
}
