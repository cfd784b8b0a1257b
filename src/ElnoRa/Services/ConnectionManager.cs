using MySqlConnector;

namespace ElnoRa.Services;

public class ConnectionManager : IDisposable
{
    private MySqlConnection? _conn;
    /// <summary>
    /// Serializes all access to the single shared connection; SemaphoreSlim is not reentrant, so a
    /// query delegate must not call back into this class.
    /// </summary>
    private readonly SemaphoreSlim _lock = new(1, 1);
    private DateTime _lastUsed = DateTime.MinValue;

    // ── گرفتن اتصال سالم (با باز کردن دوباره در صورت قطع) ───
    public async Task<MySqlConnection> GetConnectionAsync()
    {
        await _lock.WaitAsync();
        try
        {
            // بررسی سلامت اتصال فعلی
            if (await IsHealthyAsync())
            {
                _lastUsed = DateTime.Now;
                return _conn!;
            }

            // اتصال قدیمی را ببند
            await CloseAsync();

            // اتصال جدید
            _conn = new MySqlConnection(Config.AppSettings.MySqlConnectionString);
            await _conn.OpenAsync();
            _lastUsed = DateTime.Now;
            return _conn;
        }
        finally { _lock.Release(); }
    }

    // ── اجرای Query با Retry خودکار ───────────────────
    public async Task<T> QueryAsync<T>(
        Func<MySqlConnection, Task<T>> query)
    {
        // The lock is held for the whole query and its retry, so concurrent callers run one at a
        // time.
        await _lock.WaitAsync();
        try
        {
            // اول چک کن اتصال سالم است
            if (!await IsHealthyAsync())
            {
                await CloseAsync();
                _conn = new MySqlConnection(Config.AppSettings.MySqlConnectionString);
                await _conn.OpenAsync();
            }

            _lastUsed = DateTime.Now;

            // اجرا — در صورت خطای اتصال، باز کن و دوباره امتحان
            try
            {
                return await query(_conn!);
            }
            catch (MySqlException ex) when (IsConnectionLost(ex))
            {
                // اتصال قطع شده — باز کن و دوباره امتحان کن
                await CloseAsync();
                // Retries only once, on a fresh connection; a second failure, or any other
                // exception, reaches the caller.
                _conn = new MySqlConnection(Config.AppSettings.MySqlConnectionString);
                await _conn.OpenAsync();
                _lastUsed = DateTime.Now;
                return await query(_conn!);
            }
        }
        finally { _lock.Release(); }
    }

    // ── بررسی سلامت اتصال ─────────────────────────────
    private async Task<bool> IsHealthyAsync()
    {
        if (_conn == null) return false;
        if (_conn.State != System.Data.ConnectionState.Open) return false;

        // اگر مدت‌ها استفاده نشده — Ping کن
        if ((DateTime.Now - _lastUsed).TotalMinutes > 5)
        {
            // Pinged only when idle over 5 minutes (6 minutes since last use pings, 4 does not); a
            // failed ping counts as unhealthy.
            try
            {
                await _conn.PingAsync();
                return true;
            }
            catch { return false; }
        }
        return true;
    }

    // ── تشخیص قطع اتصال ───────────────────────────────
    private static bool IsConnectionLost(MySqlException ex) =>
        ex.Number == 0           ||
        ex.Number == 1317        ||
        ex.Number == 2006        ||
        ex.Number == 2013        ||  // Lost connection
        ex.Number == 2055;

    // ── بستن اتصال ────────────────────────────────────
    public async Task CloseAsync()
    {
        // Any close or dispose error still clears the reference, so the next call opens a new
        // connection.
        try
        {
            if (_conn != null)
            {
                await _conn.CloseAsync();
                await _conn.DisposeAsync();
                _conn = null;
            }
        }
        catch { _conn = null; }
    }

    // ── باز کردن مجدد (بدون بستن instance) ───────────
    public async Task ReopenAsync()
    {
        await CloseAsync();
        await GetConnectionAsync();
    }

    public bool IsOpen => _conn?.State == System.Data.ConnectionState.Open;

    public void Dispose()
    {
        _conn?.Dispose();
        _lock.Dispose();
    }
}
