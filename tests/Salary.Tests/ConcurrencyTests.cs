/*
 * Registers the annotation classes of SentLetters and tFiles once, then checks what
 * ConcurrencyField returns for given properties and values: a shown name, a shown value and a file
 * extension. The display-value cases cover a related row that is already loaded, one found by key
 * in a context, and values that come back unchanged.
 */
extern alias program;
using Salary.Models;
using Xunit;
using ConcurrencyField = program::Salary.Classes.Database.ConcurrencyField;
using DatabaseOperator = program::Salary.Classes.DatabaseOperator;

namespace Salary.Tests
{
    /// <summary>
    /// The rules the concurrency dialog's rows are built from in
    /// DatabaseOperator.HandleConcurrencyAsync: names and shown values from the entities' annotation
    /// classes, file extensions and which rows hold files. The dialog's Overwrite, Reload and
    /// Merge run in its WPF code-behind, which cannot run here.
    /// </summary>
    public class ConcurrencyTests
    {
        /// <summary>
        /// A static constructor runs before the first test, so every test reads names and
        /// extensions from the registered annotation classes.
        /// </summary>
        static ConcurrencyTests()
        {
            DatabaseOperator.AddDataAnnonationClass(typeof(SentLetters), typeof(SentLettersAnnonates));
            DatabaseOperator.AddDataAnnonationClass(typeof(tFiles), typeof(tFilesAnnonates));
        }

        [Fact]
        public void A_row_shows_the_annotated_name_and_the_related_rows_text()
        {
            var letter = new SentLetters { fkRecepiantId = 5, Recepiants = new Recepiants { RecepiantId = 5, Title = "مدیر عامل" } };

            Assert.Equal("گیرنده نامه", ConcurrencyField.GetDisplayName(typeof(SentLetters), "fkRecepiantId"));
            // A property with no annotated name falls back to its own name.
            Assert.Equal("Subject2", ConcurrencyField.GetDisplayName(typeof(SentLetters), "Subject2"));
            // With no context, the text comes from the related row already set on the entity.
            Assert.Equal("مدیر عامل", ConcurrencyField.GetDisplayValue(null, letter, typeof(SentLetters), "fkRecepiantId", 5));
        }

        [Fact]
        public void A_related_row_not_loaded_is_found_by_its_key_in_the_context()
        {
            using (var db = new LettersDatabaseEntities())
            {
                // Attach adds the row to the context with no query, so the lookup below finds key
                // 7 among the context's rows.
                db.Recepiants.Attach(new Recepiants { RecepiantId = 7, Title = "حسابداری" });

                Assert.Equal("حسابداری", ConcurrencyField.GetDisplayValue(db, new SentLetters(), typeof(SentLetters), "fkRecepiantId", 7));
            }
        }

        [Fact]
        public void Values_without_a_relation_or_a_related_row_stay_raw()
        {
            var letter = new SentLetters();

            Assert.Equal("موضوع", ConcurrencyField.GetDisplayValue(null, letter, typeof(SentLetters), "Subject", "موضوع"));
            // With neither a context nor an entity, 5 comes back as it was.
            Assert.Equal(5, ConcurrencyField.GetDisplayValue(null, null, typeof(SentLetters), "fkRecepiantId", 5));
            Assert.Null(ConcurrencyField.GetDisplayValue(null, letter, typeof(SentLetters), "fkRecepiantId", null));
        }

        [Fact]
        public void Only_a_file_property_gets_its_fixed_extension()
        {
            Assert.Equal(".docx", ConcurrencyField.GetExtension(typeof(tFiles), "BiranyFile", null));
            // Null comes both for a property that holds no file and for a name the type lacks.
            Assert.Null(ConcurrencyField.GetExtension(typeof(tFiles), "Id", null));
            Assert.Null(ConcurrencyField.GetExtension(typeof(tFiles), "Missing", null));
        }
    }
}
