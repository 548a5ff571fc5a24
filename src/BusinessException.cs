/*
 * An exception that carries a message together with the exception that caused it.
 */
using System;

namespace Alnotro.Mail.Utilities
{
    /// <summary>
    /// 业务异常
    /// </summary>
    public class BusinessException : Exception
    {
        public BusinessException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
