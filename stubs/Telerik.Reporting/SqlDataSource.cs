// Stand-in for Telerik Reporting: SqlDataSource, its parameters and calculated fields, written from
// the project's callers; a plain holder of a query's definition (running it is the rendering
// engine's work, which this stand-in does not include).
using System;
using System.Collections.Generic;
using System.Data;

namespace Telerik.Reporting
{
    public class SqlDataSource
    {
        public string Name { get; set; }

        /// <summary>A connection string, or the name of one in the program's settings.</summary>
        public string ConnectionString { get; set; }

        public string SelectCommand { get; set; }

        public List<SqlDataSourceParameter> Parameters { get; } = new List<SqlDataSourceParameter>();

        public List<CalculatedField> CalculatedFields { get; } = new List<CalculatedField>();
    }

    public class SqlDataSourceParameter
    {
        public SqlDataSourceParameter(string name, DbType dbType, object value)
        {
            Name = name;
            DbType = dbType;
            Value = value;
        }

        public string Name { get; }

        public DbType DbType { get; }

        /// <summary>A value, or an expression such as "= Parameters.Year.Value".</summary>
        public object Value { get; }
    }

    /// <summary>A field of the data computed from an expression over the other fields.</summary>
    public class CalculatedField
    {
        public CalculatedField(string name, Type dataType, string expression)
        {
            Name = name;
            DataType = dataType;
            Expression = expression;
        }

        public string Name { get; }

        public Type DataType { get; }

        public string Expression { get; }
    }
}
