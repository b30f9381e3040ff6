using System;
using System.Collections;
using System.Configuration;
using System.Data;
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
    /// Fills a DataSet with one table, named tableName, from the rows of the query.
    /// </summary>
    public DataSet DataSetOle(string sql, string tableName)
    {
        DataSet ds = new DataSet();
        using (NpgsqlConnection con = new NpgsqlConnection(connectionString))
        using (NpgsqlDataAdapter da = new NpgsqlDataAdapter(sql, con))
        {
            da.Fill(ds, tableName);
        }
        return ds;
    }

    /// <summary>
    /// Runs every statement of the list in one transaction: all of them take effect, or none.
    /// </summary>
    public void ExecuteCmdList(ArrayList sqlList)
    {
        using (NpgsqlConnection con = new NpgsqlConnection(connectionString))
        {
            con.Open();
            using (NpgsqlTransaction tran = con.BeginTransaction())
            {
                foreach (string sql in sqlList)
                {
                    using (NpgsqlCommand cmd = new NpgsqlCommand(sql, con, tran))
                    {
                        cmd.ExecuteNonQuery();
                    }
                }
                tran.Commit();
            }
        }
    }
}
