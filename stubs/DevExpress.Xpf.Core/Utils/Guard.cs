// Stand-in for DevExpress WPF: Guard, written from the project's callers; argument checks.
using System;

namespace DevExpress.Utils
{
    public static class Guard
    {
        /// <summary>
        /// Throws ArgumentNullException naming the argument when the value is null.
        /// </summary>
        public static void ArgumentNotNull(object value, string name)
        {
            if (value == null)
            {
                throw new ArgumentNullException(name);
            }
        }
    }
}
