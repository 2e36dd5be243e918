using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Linq;

namespace Salary.Classes
{
    /// <summary>
    /// Drops unsaved edits from a context: added rows leave it, changed and deleted rows get their
    /// loaded values back.
    /// </summary>
    public static class UndoChangesHelper
    {
        public static void UndoDbContext(DbContext db)
        {
            foreach (var entry in db.ChangeTracker.Entries().ToList())
                Undo(entry);
        }

        public static void UndoDbEntity(DbContext db, object entity)
        {
            Undo(db.Entry(entity));
        }

        private static void Undo(DbEntityEntry entry)
        {
            switch (entry.State)
            {
                case EntityState.Added:
                    entry.State = EntityState.Detached;
                    break;
                case EntityState.Modified:
                case EntityState.Deleted:
                    entry.CurrentValues.SetValues(entry.OriginalValues);
                    entry.State = EntityState.Unchanged;
                    break;
            }
        }
    }
}
