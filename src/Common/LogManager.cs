using System;
using System.IO;
using System.Text;
using MedDocSys.Common.GlobalMethods;

namespace MedDocSys.Common
{
    /// <summary>
    /// Appends error entries to MDWSAccess.log in the working path.
    /// </summary>
    public class LogManager
    {
        private static readonly LogManager m_Instance = new LogManager();

        public static LogManager Instance
        {
            get { return m_Instance; }
        }

        /// <summary>
        /// Writes one line: time, method, each name=value pair and the exception's message.
        /// </summary>
        public void WriteLog(string szMethod, string[] arrNames, object[] arrValues, Exception e)
        {
            StringBuilder sbEntry = new StringBuilder();
            sbEntry.AppendFormat("{0:yyyy-MM-dd HH:mm:ss} {1}", DateTime.Now, szMethod);
            for (int i = 0; i < arrNames.Length; i++)
            {
                sbEntry.AppendFormat(" {0}={1}", arrNames[i], arrValues[i]);
            }
            sbEntry.AppendLine(" : " + e.Message);
            lock (this)
            {
                File.AppendAllText(Path.Combine(AppMisc.GetWorkingPath(), "MDWSAccess.log"), sbEntry.ToString());
            }
        }
    }
}
