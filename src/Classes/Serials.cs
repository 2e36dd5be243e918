using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;

namespace Salary.Classes
{
    /// <summary>
    /// Group serials of the serial encoder.
    /// </summary>
    public static class Serials
    {
        /// <summary>
        /// Each serial is the prefix followed by the id of a new GeneratedSerials row of the
        /// company, seven digits wide (prefix '8' and id 1234 give "80001234"). The ids are given
        /// by the database, so no number is handed out twice. A serial that a component of the
        /// company already carries is left out, and the group then comes back shorter than count
        /// with false.
        /// </summary>
        public static async Task<(bool, ObservableCollection<string>)> Make(char prefix, int count)
        {
            var companyId = User.CompanyId;
            using (var db = new DatabaseEntities())
            {
                var rows = new List<GeneratedSerials>();
                for (int i = 0; i < count; i++)
                {
                    rows.Add(new GeneratedSerials() { CompanyId = companyId });
                }
                db.GeneratedSerials.AddRange(rows);
                await db.SaveChangesAsync();

                var made = rows.Select(x => prefix + x.Id.ToString("D7")).ToList();
                var used = await db.Component.Where(x => x.CompanyId == companyId && made.Contains(x.Serial))
                    .Select(x => x.Serial).ToListAsync();
                var serials = new ObservableCollection<string>(made.Except(used));
                return (serials.Count == count, serials);
            }
        }
    }
}
