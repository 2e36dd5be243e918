using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq.Expressions;
using System.Windows.Data;
using DevExpress.Mvvm.UI.Interactivity;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;

namespace Salary.Classes.Helper
{
    /// <summary>
    /// Shows the sum of a grid column in its footer, with thousands separators; Code "Persian"
    /// writes it in Persian digits.
    /// </summary>
    public class FooterSummery : Behavior<GridViewDataColumn>
    {
        AggregateFunction<object, string> function;

        public string Code { get; set; }

        protected override void OnAttached()
        {
            base.OnAttached();
            var path = (AssociatedObject.DataMemberBinding as Binding)?.Path?.Path;
            function = new AggregateFunction<object, string>();
            Expression<Func<IEnumerable<object>, string>> sum = items => Sum(items, path, Code);
            function.AggregationExpression = sum;
            AssociatedObject.AggregateFunctions.Add(function);
        }

        protected override void OnDetaching()
        {
            AssociatedObject.AggregateFunctions.Remove(function);
            base.OnDetaching();
        }

        /// <summary>
        /// Sum of the member at path (dotted) over the rows; rows where it is null are skipped.
        /// A column bound to no member has no sum.
        /// </summary>
        public static string Sum(IEnumerable<object> items, string path, string code)
        {
            if (string.IsNullOrEmpty(path))
                return null;
            decimal sum = 0;
            foreach (var item in items)
            {
                object value = item;
                foreach (var name in path.Split('.'))
                    value = value?.GetType().GetProperty(name)?.GetValue(value);
                if (value != null)
                    sum += System.Convert.ToDecimal(value, CultureInfo.InvariantCulture);
            }
            var text = sum.ToString("#,0", CultureInfo.InvariantCulture);
            return code == "Persian" ? DatabaseOperator.ConvertNumbersToPersian(text) : text;
        }
    }
}
