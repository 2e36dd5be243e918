/*
 * Entity for a signer: full name, job title and title, a sign image with its width, height and SVG
 * bytes, an IsDeleted flag and a nullable link to a user.
 */
namespace Salary.Models
{
    using System;
    using System.Collections.Generic;
    
    public class Signers
    {
        public Signers()
        {
            this.SentLetters = new HashSet<SentLetters>();
            this.SentLetters1 = new HashSet<SentLetters>();
        }
    
        public int SignerId { get; set; }
        public string JobTitle { get; set; }
        public string FullName { get; set; }
        public string Title { get; set; }
        public string SignImage { get; set; }
        public int Comany { get; set; }
        public Nullable<int> UserId { get; set; }
        public double SignWidth { get; set; }
        public double SignHeight { get; set; }
        public byte[] SVG { get; set; }
        public bool IsDeleted { get; set; }
        public bool IsLetterSigner { get; set; }
        public byte[] RowVersion { get; set; }
    
        /// <summary>
        /// Two separate SentLetters collections, one for each Signers-typed relation on
        /// SentLetters: the single Signers reference and the Signers1 collection.
        /// </summary>
        public virtual ICollection<SentLetters> SentLetters { get; set; }
        public virtual ICollection<SentLetters> SentLetters1 { get; set; }
    }
}
