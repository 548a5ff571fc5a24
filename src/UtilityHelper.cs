namespace Alnotro.Mail.Utilities
{
    /// <summary>
    /// 公共设置
    /// </summary>
    public static class UtilityHelper
    {
        /// <summary>
        /// 本地数据库文件的完整路径, 由调用方设置
        /// </summary>
        public static string DatabaseFullPath { get; set; }
    }
}
