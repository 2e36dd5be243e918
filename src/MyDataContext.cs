/*
 * Supplies fixed sample salary figures for each branch index, with no service call. Each call to
 * getData builds a new ProfessionItem, so callers share no state between calls.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Salary
{
    public class MyDataContext
    {
        /// <summary>
        /// Just some test data - no service call is made
        /// </summary>
        /// <returns>Profesional item</returns>
        public static ProfessionItem getData(int branch)
        {
            ProfessionItem item = new ProfessionItem();

            // Index 0 gives IT and 1 gives Production. Any other value, including -1 when nothing
            // is selected, falls through to HR.
            if (branch == 0)
            {
                item.AVG = 2332;
                item.Name = "IT";

                // Replaces the empty list that ProfessionItem's field initializer created.
                item.DataPoints = new List<NumericItemPair>();
                // The order added here (lower decile, median, upper decile) is the order of the
                // categories along the chart's axis.
                item.DataPoints.Add(new NumericItemPair() { Name = "Lower decile", Value = 1567 });
                item.DataPoints.Add(new NumericItemPair() { Name = "Median", Value = 1789 });
                item.DataPoints.Add(new NumericItemPair() { Name = "Upper decile", Value = 2400 });
            }
            else if (branch == 1)
            {
                item.AVG = 2132;
                item.Name = "Production";

                item.DataPoints = new List<NumericItemPair>();
                item.DataPoints.Add(new NumericItemPair() { Name = "Lower decile", Value = 1267 });
                item.DataPoints.Add(new NumericItemPair() { Name = "Median", Value = 1589 });
                item.DataPoints.Add(new NumericItemPair() { Name = "Upper decile", Value = 2700 });
            }
            else
            {
                item.AVG = 2532;
                item.Name = "HR";

                item.DataPoints = new List<NumericItemPair>();
                item.DataPoints.Add(new NumericItemPair() { Name = "Lower decile", Value = 1167 });
                item.DataPoints.Add(new NumericItemPair() { Name = "Median", Value = 1289 });
                item.DataPoints.Add(new NumericItemPair() { Name = "Upper decile", Value = 1900 });
            }

            return item;
        }
    }

}
