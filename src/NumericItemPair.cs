/*
 * Holds one chart point: a category label and its numeric value.
 */
using System.Windows;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Salary
{
    public class NumericItemPair
    {
        public string Name { get; set; }
        public double Value { get; set; }
    }

}
