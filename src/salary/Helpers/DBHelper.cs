/*
 * Runs SQL text through the shared Instance and hands the result back as a filled DataSet, a
 * single value or an affected-row count. Parameters can be passed only to the non-query call.
 */
using System.Data;
using System.Data.SqlClient;

/// <summary>
/// The site's SQL Server access (tables hr_salary, hr_profiles, hr_dept), over the connection
/// string "connectionString" of web.config. Each call opens and closes its own connection.
/// </summary>
public class DBHelper
{
    public static readonly DBHelper Instance = new DBHelper();

    private SqlConnection NewConnection()
    {
        return new SqlConnection(Helper.GetCon("connectionString"));
    }

    public DataSet ExeDataSet(string sql)
    {
        DataSet ds = new DataSet();
        using (SqlConnection con = NewConnection())
        using (SqlDataAdapter da = new SqlDataAdapter(sql, con))
        {
            // Fill opens a closed connection itself and closes it again, so no Open is needed
            // here; each result set of a multi-statement batch becomes its own table in the
            // DataSet.
            da.Fill(ds);
        }
        return ds;
    }

    public object ExeScalar(string sql)
    {
        using (SqlConnection con = NewConnection())
        using (SqlCommand cmd = new SqlCommand(sql, con))
        {
            con.Open();
            // ExecuteScalar gives the first column of the first row, null when no row comes back,
            // and DBNull when that value is SQL NULL.
            return cmd.ExecuteScalar();
        }
    }

    public int ExeNonquery(string sql)
    {
        return ExeNonquery(sql, null);
    }

    public int ExeNonquery(string sql, SqlParameter[] sp)
    {
        using (SqlConnection con = NewConnection())
        using (SqlCommand cmd = new SqlCommand(sql, con))
        {
            // The one-argument overload passes null here, so the command then runs with no
            // parameters.
            if (sp != null)
            {
                cmd.Parameters.AddRange(sp);
            }
            con.Open();
            return cmd.ExecuteNonQuery();
        }
    }
}
