/*
 * Supplies a LongSum aggregate for Telerik grid sums, pointing SumFunction at the static LongSum
 * method below by name and declaring type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Data;

namespace Salary.Classes
{
    class LongSumFunction : SumFunction
    {
        protected override string AggregateMethodName => "LongSum";
        protected override Type ExtensionMethodsType  => typeof (LongSumFunction);

        /// <summary>
        /// Returns 0 for an empty source; otherwise converts each selected value to Int64 and sums
        /// them.
        /// </summary>
        public static long LongSum<TSource>(IEnumerable<TSource> source, Func<TSource, long> selector)
        {
            return source.Count() > 0 ? source.Select(i => Convert.ToInt64(selector.Invoke(i))).Sum() : 0;
        }
    }
}
