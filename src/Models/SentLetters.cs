/*
 * Entity for a sent letter, holding scalar columns with fk-prefixed keys to its recipient, signer,
 * stamp, templates and confidentiality level. Navigation properties lead to those rows and to its
 * emails, merge entries, attachments, reports, second set of signers and tags. It exposes a
 * PropertyChanged event so views can follow edits, and the constructor leaves every collection
 * navigation empty rather than null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using PropertyChanged;
namespace Salary.Models
{
    public class SentLetters : INotifyPropertyChanged
    {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Subscribes func when isAdd is true and unsubscribes it otherwise; removing a handler
        /// that was never added leaves the event unchanged, so passing false is harmless.
        /// </summary>
        public void AddPropertyChangedInstance(System.ComponentModel.PropertyChangedEventHandler func, bool isAdd)
        {
            if(isAdd)
            {
                PropertyChanged += func;
            }
            else
            {
                PropertyChanged -= func;
            }
        }

        /// <summary>
        /// New instances start with empty HashSet collections, so code can Add to them before the
        /// entity is attached or loaded.
        /// </summary>
        public SentLetters()
        {
            this.Emails = new HashSet<Emails>();
            this.MergeList = new HashSet<MergeList>();
            this.tAttachment = new HashSet<tAttachment>();
            this.tReport = new HashSet<tReport>();
            this.Signers1 = new HashSet<Signers>();
            this.Tags = new HashSet<Tags>();
        }
    
        public int LetterId { get; set; }
        public int fkRecepiantId { get; set; }
        public int fkSignerId { get; set; }
        public System.DateTime Date { get; set; }
        public string Attachment { get; set; }
        public int fkStampId { get; set; }
        public string Explain { get; set; }
        public string Subject { get; set; }
        /// <summary>
        /// fkTemplete is a non-nullable int, so every letter carries a cover template key, while
        /// fkTextTemplate and TextId may be null.
        /// </summary>
        public int fkTemplete { get; set; }
        public Nullable<int> fkTextTemplate { get; set; }
        public int ShownId { get; set; }
        public int Company { get; set; }
        public bool IsSigned { get; set; }
        public string Copy { get; set; }
        public string FileName { get; set; }
        public string FileNameWithSarbarg { get; set; }
        public string FileNameWithCopy { get; set; }
        public string FileNameWithSarbargAndCopy { get; set; }
        public int fkCofidentailityLevelId { get; set; }
        public Nullable<int> TextId { get; set; }
        public string Subject2 { get; set; }
        public byte[] RowVersion { get; set; }
    
        public virtual ConfidentialityLevel ConfidentialityLevel { get; set; }
        public virtual ICollection<Emails> Emails { get; set; }
        public virtual ICollection<MergeList> MergeList { get; set; }
        public virtual Recepiants Recepiants { get; set; }
        /// <summary>
        /// Signers is a single reference while Signers1 is a collection, so a letter has two
        /// distinct relations to Signers, matching the two SentLetters collections on that class.
        /// </summary>
        public virtual Signers Signers { get; set; }
        public virtual Stamps Stamps { get; set; }
        public virtual tFiles tFiles { get; set; }
        public virtual ICollection<tAttachment> tAttachment { get; set; }
        public virtual ICollection<tReport> tReport { get; set; }
        public virtual ICollection<Signers> Signers1 { get; set; }
        public virtual ICollection<Tags> Tags { get; set; }
        public virtual CoverTemplate CoverTemplate { get; set; }
        public virtual TextTemplate TextTemplate { get; set; }
    }
}
