/*
 * Picks the display template for a merge-list item by its Type. Money kinds get MoneyTemplate and
 * date kinds get DateTemplate. Anything else, including a non-MergeList item or a null Type, gets
 * TextTemplate.
 */
using Salary.Models;
using System.Windows;
using System.Windows.Controls;

namespace Salary.Pages.Letters
{
    public class MyTemplateSelector : DataTemplateSelector
    {
        public DataTemplate TextTemplate { get; set; }
        public DataTemplate MoneyTemplate { get; set; }
        public DataTemplate DateTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            MergeList mergeList = item as MergeList;

            if (mergeList == null)
                return TextTemplate;
            else
            {
                // Type is trimmed, so "date " still matches, but matching is case-sensitive, so
                // "Date" falls through to TextTemplate.
                switch (mergeList.Type?.Trim())
                {
                    case "money":
                    case "moneyword":
                    case "emoney":
                        return MoneyTemplate;
                    case "date":
                    case "rdate":
                    case "edate":
                        return DateTemplate;
                }
            }

            return TextTemplate;
        }
    }
}
