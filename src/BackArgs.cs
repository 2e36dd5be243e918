/*
 * Pairs a DevExpress bar check item with a page held only as object.
 */
namespace Salary
{
    using DevExpress.Xpf.Bars;
    using System.Windows.Controls;

    public class BackArgs
    {
        public BarCheckItem Button { get; set; }

        public object Page { set; get; }
    }
}
