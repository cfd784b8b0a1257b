/*
 * Checks whether the configured MySQL connection string can open a connection; the connection is
 * disposed on return.
 */
using MySqlConnector;

namespace ElnoRa.Services;

public class MySqlService
{
    private MySqlConnection GetConnection() =>
        new MySqlConnection(Config.AppSettings.MySqlConnectionString);

    public async Task<bool> TestConnectionAsync()
    {
        try
        {
            using var conn = GetConnection();
            await conn.OpenAsync();
            return conn.State == System.Data.ConnectionState.Open;
        }
        catch (Exception)
        {
            // Any exception while opening the connection becomes false instead of propagating.
            return false;
        }
    }
}
