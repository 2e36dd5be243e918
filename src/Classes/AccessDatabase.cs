using Salary.Models;
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Linq;
using System.Threading.Tasks;

namespace Salary.Classes
{
    /// <summary>
    /// The Microsoft Access (.mdb) file of the tax office's TTMS program (the seasonal report of
    /// sales and purchases): the VAT lists add their validated rows to it. It is opened through
    /// OLE DB with the Access Database Engine (ACE) provider, a Windows component, so this class
    /// works only on Windows (with the Access Database Engine installed for the process's bitness).
    /// </summary>
    internal class AccessDatabase : IDisposable
    {
        /// <summary>
        /// The TTMS program's tables of sales and of purchases. These names are assumed (the TTMS
        /// file is not in the tree): they follow the transliterated Persian of its columns, the
        /// properties of <see cref="TTMS"/>, which both tables share (the "Kharidar" columns hold
        /// the seller in the purchase table).
        /// </summary>
        const string SellTable = "Foroosh";
        const string BuyTable = "Kharid";

        readonly OleDbConnection Connection;

        public AccessDatabase(string path)
        {
            Connection = new OleDbConnection(new OleDbConnectionStringBuilder
            {
                Provider = "Microsoft.ACE.OLEDB.12.0",
                DataSource = path
            }.ConnectionString);
        }

        /// <summary>
        /// Inserts every row into the sales or the purchase table, one parameterized INSERT a row,
        /// with each property of TTMS as a column. The rows go in one transaction: if one fails,
        /// none is kept and the exception reaches the caller.
        /// </summary>
        public Task AddRowsAsync(List<TTMS> rows, TTMS_Type type)
        {
            var properties = typeof(TTMS).GetProperties();
            var table = type == TTMS_Type.Sell ? SellTable : BuyTable;
            // OLE DB takes positional parameters (?), in the order of the columns.
            var sql = $"INSERT INTO [{table}] ({string.Join(", ", properties.Select(p => "[" + p.Name + "]"))}) " +
                      $"VALUES ({string.Join(", ", properties.Select(p => "?"))})";
            // The provider works synchronously, so the rows are written off the UI thread.
            return Task.Run(() =>
            {
                if (Connection.State != System.Data.ConnectionState.Open)
                    Connection.Open();
                using (var transaction = Connection.BeginTransaction())
                {
                    foreach (var row in rows)
                    {
                        using (var command = new OleDbCommand(sql, Connection, transaction))
                        {
                            foreach (var property in properties)
                            {
                                var isText = property.PropertyType == typeof(string);
                                command.Parameters.Add(new OleDbParameter("@" + property.Name, isText ? OleDbType.VarWChar : OleDbType.Integer)
                                {
                                    Value = property.GetValue(row) ?? DBNull.Value
                                });
                            }
                            command.ExecuteNonQuery();
                        }
                    }
                    transaction.Commit();
                }
            });
        }

        public void Dispose()
        {
            Connection.Dispose();
        }
    }
}
