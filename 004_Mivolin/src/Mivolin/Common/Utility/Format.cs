/*
 * Treats amount as cents, so 123456 becomes 1234.56 and, formatted with the current culture's N
 * format, $1,234.56.
 */
using System;

namespace Mivolin.Common.Utility
{
    public static class Format
	{
        public static string ToDollars(this long amount)
        {
            decimal dAmount = amount;
            dAmount /= 100M;
            return "$" + Math.Round(dAmount, 2).ToString("N");
        }
	}
}
