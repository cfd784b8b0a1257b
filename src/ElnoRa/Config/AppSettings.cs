namespace ElnoRa.Config
{
    /// <summary>
    /// إعدادات الاتصال بقاعدة بيانات MySQL
    /// </summary>
    public static class AppSettings
    {
        // ===== إعدادات الاتصال الافتراضية =====
        public static string MySqlHost       { get; set; } = "192.168.1.121";
        public static int    MySqlPort       { get; set; } = 3306;
        public static string MySqlDatabase   { get; set; } = "CalsaNex2015";
        public static string MySqlUser       { get; set; } = "root";
        public static string MySqlPassword   { get; set; } = "YOUR_DB_PASSWORD";
        public static int    MySqlTimeout    { get; set; } = 10; // ثوان

        /// <summary>
        /// Rebuilt on every read, so values set by SettingsPage apply to the next connection
        /// opened. SslMode=Required makes the connect fail when the server offers no TLS. The pool
        /// keeps 1 to 5 connections and closes one after 30 idle seconds.
        /// </summary>
        public static string MySqlConnectionString =>
            $"Server={MySqlHost};Port={MySqlPort};Database={MySqlDatabase};" +
            $"User ID={MySqlUser};Password={MySqlPassword};" +
            $"Connection Timeout=5;" +          // 5 ثوان بدل 10 لتسريع الفشل
            $"Default Command Timeout=15;" +   // 15 ثانية للأوامر بدل 30
            $"AllowPublicKeyRetrieval=True;SslMode=Required;CharSet=utf8;" +
            $"Pooling=True;" +                  // تفعيل Pooling
            $"MinimumPoolSize=1;" +             // الحد الأدنى للـ pool
            $"MaximumPoolSize=5;" +             // الحد الأقصى للـ pool
            $"ConnectionIdleTimeout=30;";       // ثانية - لإعادة استخدام الاتصال

        // ===== إعدادات المزامنة =====
        public static int    SyncIntervalSeconds { get; set; } = 30; // كل 30 ثانية
        public static string LocalDbName         { get; set; } = "calsanex_local.db3";
    }
}
