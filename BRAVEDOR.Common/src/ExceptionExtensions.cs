/*
 * Joins the message of an exception and of each inner exception, outermost first, one per line.
 */
using System;
using System.Text;

namespace BRAVEDOR.Common
{
    public static class ExceptionExtensions
    {
        public static string GetFullMessageStack(this Exception e)
        {
            var builder = new StringBuilder();
            builder.AppendLine(e.Message);

            var innerException = e.InnerException;
            for (; innerException != null; innerException = innerException.InnerException)
                builder.AppendLine(innerException.Message);

            // Every message, the last one included, is followed by a line break.
            return builder.ToString();
        }
    }
}
