/*
 * Reads the AssemblyFileVersion attribute of the assembly that holds this class and returns its
 * version string.
 */
using System.Reflection;

namespace Alnotro.Mail.Utilities
{
    /// <summary>
    /// 程序集信息
    /// </summary>
    public static class AssemblyHelper
    {
        /// <summary>
        /// 获取本程序集的文件版本号(AssemblyFileVersion)
        /// </summary>
        /// <returns></returns>
        public static string GetFileVersion()
        {
            return typeof(AssemblyHelper).Assembly.GetCustomAttribute<AssemblyFileVersionAttribute>().Version;
        }
    }
}
