using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Linq;
using Npgsql;

/// <summary>
/// Data access for the pages: runs SQL against the database named by a connection string of
/// Web.config ("OleDb" or "OraDb").
/// </summary>
public class ClsPrgWeb
{
    private readonly string connectionString;

    public ClsPrgWeb()
        : this("OleDb")
    {
    }

    public ClsPrgWeb(string connectionName)
    {
        connectionString = ConfigurationManager.ConnectionStrings[connectionName].ConnectionString;
    }

    /// <summary>
    /// Fills a DataSet with one table, named tableName, from the rows of the query; values are
    /// the query's parameters @p0, @p1, ...
    /// </summary>
    public DataSet DataSetOle(string sql, string tableName, params object[] values)
    {
        DataSet ds = new DataSet();
        using (NpgsqlConnection con = new NpgsqlConnection(connectionString))
        using (NpgsqlDataAdapter da = new NpgsqlDataAdapter(sql, con))
        {
            AddValues(da.SelectCommand, values);
            da.Fill(ds, tableName);
        }
        return ds;
    }

    /// <summary>
    /// Runs every statement of the list in one transaction: all of them take effect, or none. A
    /// statement is SQL text, or an object[] of SQL text followed by the values of its @p0, @p1, ...
    /// </summary>
    public void ExecuteCmdList(ArrayList sqlList)
    {
        using (NpgsqlConnection con = new NpgsqlConnection(connectionString))
        {
            con.Open();
            using (NpgsqlTransaction tran = con.BeginTransaction())
            {
                foreach (object statement in sqlList)
                {
                    object[] parts = statement as object[] ?? new object[] { statement };
                    using (NpgsqlCommand cmd = new NpgsqlCommand((string)parts[0], con, tran))
                    {
                        AddValues(cmd, parts.Skip(1).ToArray());
                        cmd.ExecuteNonQuery();
                    }
                }
                tran.Commit();
            }
        }
    }

    private static void AddValues(NpgsqlCommand cmd, object[] values)
    {
        for (int i = 0; i < values.Length; i++)
        {
            cmd.Parameters.AddWithValue("p" + i, values[i]);
        }
    }
}
