/*
 * Groups a branch's name and average salary with its chart points.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Salary
{
    public class ProfessionItem
    {
        public string Name { get; set; }
        public double AVG { get; set; }

        /// <summary>
        /// Starts as an empty list rather than null.
        /// </summary>
        public List<NumericItemPair> DataPoints = new List<NumericItemPair>();
    }

}
