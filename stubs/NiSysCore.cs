// Stand-in for NiSysCore, the maker's own library that no package registry serves.
// Only the member the program calls: a readable text of an exception for the error boxes.
namespace NiSysCore
{
    using System;
    using System.Text;

    public class ErrorTrace
    {
        /// <summary>
        /// Type, message and stack trace of the exception and of each inner exception, under the
        /// heading when one is given.
        /// </summary>
        public string ExceptionTrace(Exception exception, string heading)
        {
            StringBuilder text = new StringBuilder();
            if (!string.IsNullOrEmpty(heading))
                text.AppendLine(heading);
            for (Exception e = exception; e != null; e = e.InnerException)
            {
                if (e != exception)
                    text.AppendLine("--- Inner exception ---");
                text.AppendLine(e.GetType().FullName + ": " + e.Message);
                if (!string.IsNullOrEmpty(e.StackTrace))
                    text.AppendLine(e.StackTrace);
            }
            return text.ToString().TrimEnd();
        }
    }
}
