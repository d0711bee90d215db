using System;

namespace MedDocSys.Common.GlobalMethods
{
    public static class AppMisc
    {
        public static bool IsEmptyString(string szValue)
        {
            return string.IsNullOrEmpty(szValue);
        }

        /// <summary>
        /// The program's base directory, without a trailing separator.
        /// </summary>
        public static string GetWorkingPath()
        {
            return AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/');
        }
    }
}
