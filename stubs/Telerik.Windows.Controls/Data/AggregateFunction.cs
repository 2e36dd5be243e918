// Stand-in for Telerik UI for WPF (Telerik.Windows.Data), written from the project's callers:
// aggregate functions that a grid column evaluates over its rows and shows in the column footer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace Telerik.Windows.Data
{
    /// <summary>
    /// Base of the functions a column's AggregateFunctions holds; raises PropertyChanged so the
    /// footer shows a fresh result.
    /// </summary>
    public abstract class AggregateFunction : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Result over the given rows; memberPath is the column's bound property path, if any.
        /// </summary>
        internal abstract object Evaluate(IEnumerable items, string memberPath);
    }

    /// <summary>
    /// A function given as an expression over the rows of type TElement.
    /// </summary>
    public class AggregateFunction<TElement, TResult> : AggregateFunction
    {
        private Expression<Func<IEnumerable<TElement>, TResult>> aggregationExpression;
        private Func<IEnumerable<TElement>, TResult> compiled;

        public Expression<Func<IEnumerable<TElement>, TResult>> AggregationExpression
        {
            get
            {
                return aggregationExpression;
            }
            set
            {
                aggregationExpression = value;
                compiled = value?.Compile();
                OnPropertyChanged(nameof(AggregationExpression));
            }
        }

        internal override object Evaluate(IEnumerable items, string memberPath)
        {
            return compiled == null ? null : (object)compiled(items.OfType<TElement>());
        }
    }

    /// <summary>
    /// Sums the column's member by calling the static generic method AggregateMethodName
    /// (source, selector) of ExtensionMethodsType; by default Enumerable.Sum.
    /// </summary>
    public class SumFunction : AggregateFunction
    {
        protected virtual string AggregateMethodName => "Sum";

        protected virtual Type ExtensionMethodsType => typeof(Enumerable);

        internal override object Evaluate(IEnumerable items, string memberPath)
        {
            List<object> rows = items.Cast<object>().Where(i => i != null).ToList();
            if (rows.Count == 0 || string.IsNullOrEmpty(memberPath))
            {
                return null;
            }

            Type itemType = rows[0].GetType();
            ParameterExpression parameter = Expression.Parameter(itemType, "item");
            Expression member = parameter;
            foreach (string name in memberPath.Split('.'))
            {
                member = Expression.PropertyOrField(member, name);
            }

            var candidates = new List<(MethodInfo Method, Type Result)>();
            foreach (MethodInfo method in ExtensionMethodsType.GetMethods(BindingFlags.Public | BindingFlags.Static))
            {
                if (method.Name != AggregateMethodName || !method.IsGenericMethodDefinition
                    || method.GetGenericArguments().Length != 1 || method.GetParameters().Length != 2)
                {
                    continue;
                }

                MethodInfo generic = method.MakeGenericMethod(itemType);
                Type selectorType = generic.GetParameters()[1].ParameterType;
                if (selectorType.IsGenericType && selectorType.GetGenericTypeDefinition() == typeof(Func<,>))
                {
                    candidates.Add((generic, selectorType.GetGenericArguments()[1]));
                }
            }

            if (candidates.Count == 0)
            {
                return null;
            }

            var chosen = candidates.FirstOrDefault(c => c.Result == member.Type);
            if (chosen.Method == null)
            {
                chosen = candidates.FirstOrDefault(c => c.Result == typeof(decimal));
            }
            if (chosen.Method == null)
            {
                chosen = candidates[0];
            }

            Delegate selector = Expression.Lambda(Expression.Convert(member, chosen.Result), parameter).Compile();
            object source = typeof(Enumerable).GetMethod(nameof(Enumerable.Cast)).MakeGenericMethod(itemType)
                .Invoke(null, new object[] { rows });
            return chosen.Method.Invoke(null, new[] { source, selector });
        }
    }
}
