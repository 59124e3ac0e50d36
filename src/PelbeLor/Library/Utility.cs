/*
 * Converts between DateTime and whole seconds counted from the Unix epoch in UTC.
 */
using System;

namespace PelbeLor.Library
{
    public class Utility
    {
        private static readonly DateTime m_kEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Whole seconds since 1970 in UTC.
        /// </summary>
        public static int ConvertToUnixTimestamp(DateTime date)
        {
            // A local date is shifted to UTC first; the int cast drops any fraction, so 90.7
            // seconds gives 90.
            return (int)(date.ToUniversalTime() - m_kEpoch).TotalSeconds;
        }

        public static DateTime ConvertFromUnixTimestamp(int timestamp)
        {
            // The result is a UTC DateTime.
            return m_kEpoch.AddSeconds(timestamp);
        }
    }
}
