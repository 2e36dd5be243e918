/*
 * Defines the Entity Framework context for the letters database, with one DbSet per table or view.
 * The model comes from mapping metadata, not from these classes. The connection string is looked
 * up in the application configuration by the name LettersDatabaseEntities, and every query or save
 * of the model types below goes through an instance of this context.
 */
namespace Salary.Models
{
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    
    public class LettersDatabaseEntities : DbContext
    {
        public LettersDatabaseEntities()
            : base("name=LettersDatabaseEntities")
        {
        }
    
        /// <summary>
        /// Entity Framework calls this only when it tries to build a model by Code First
        /// convention, which happens when the named connection string carries no model metadata;
        /// throwing here makes that mistake fail on first use instead of producing a model that
        /// does not match the database.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            throw new UnintentionalCodeFirstException();
        }
    
        public virtual DbSet<Groups> Groups { get; set; }
        public virtual DbSet<Recepiants> Recepiants { get; set; }
        public virtual DbSet<Stamps> Stamps { get; set; }
        public virtual DbSet<Signers_View> Signers_View { get; set; }
        public virtual DbSet<Stamps_View> Stamps_View { get; set; }
        public virtual DbSet<MergeList> MergeList { get; set; }
        public virtual DbSet<CheckConstraints> CheckConstraints { get; set; }
        public virtual DbSet<Emails> Emails { get; set; }
        public virtual DbSet<EmailTo> EmailTo { get; set; }
        public virtual DbSet<tReport> tReport { get; set; }
        public virtual DbSet<tAttachment> tAttachment { get; set; }
        public virtual DbSet<tReportAttachment> tReportAttachment { get; set; }
        public virtual DbSet<Tags> Tags { get; set; }
        public virtual DbSet<vLetterTagsCount> vLetterTagsCount { get; set; }
        public virtual DbSet<ConfidentialityLevel> ConfidentialityLevel { get; set; }
        public virtual DbSet<Letters_View> Letters_View { get; set; }
        public virtual DbSet<Signers> Signers { get; set; }
        public virtual DbSet<SentLetters> SentLetters { get; set; }
        public virtual DbSet<tFiles> tFiles { get; set; }
        public virtual DbSet<CoverTemplate> CoverTemplate { get; set; }
        public virtual DbSet<TextTemplate> TextTemplate { get; set; }
    }
}
