/*
 * Creates and opens an OLE DB connection from the stored connection string and returns it to the
 * caller, who then owns and disposes it.
 */
using System;
using System.Data.OleDb;

namespace Application.Core.Helpers;

public class ParadoxIntermediary
{
    private readonly string _connectionString;
    public string Message { get; set; }

    public ParadoxIntermediary(string connectionString)
    {
        _connectionString = connectionString;
    }

    public OleDbConnection OpenConnection()
    {
        var conn = new OleDbConnection
        {
            ConnectionString = _connectionString
        };

        // If Open fails, the exception message is stored in Message and the connection is still
        // returned unopened, so callers should check its State or Message.
        try
        {
            conn.Open();
        }
        catch (Exception ex)
        {
            Message = ex.Message;
        }

        return conn;
    }
}
