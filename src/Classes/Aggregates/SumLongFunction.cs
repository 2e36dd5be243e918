/*
 * Telerik grid aggregate functions, each of which sets AggregationExpression in its constructor to
 * a private Total over the group's items. SumLongFunction adds up the property named by
 * SourceField through reflection, caching the looked-up property and clearing it when the name
 * changes. The invoice sums use the line amount Phi * Count - Discount, either alone, plus Tax and
 * Charges, or scaled by 1 + RollCoef + TaxCoef.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Linq.Expressions;
using Telerik.Windows.Data;



namespace Salary.Classes.Aggregates
{
    public class SumLongFunction : AggregateFunction<object, long>
    {

        /// <summary>
        /// Looked up from the first non-null item and reused for later items.
        /// </summary>
        private PropertyInfo property;
        private string sourceField;

        public virtual string SourceField
        {
            get
            {
                return sourceField;
            }

            set
            {
                // Ordinal comparison skips the cache reset and the change notification when the
                // name is unchanged.
                if (string.Equals(sourceField, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                sourceField = value;
                // Forces the next Total to look the property up again.
                property = null;
                OnPropertyChanged("SourceField");
            }
        }

        public SumLongFunction()
        {
            this.AggregationExpression = items => Total(items);
        }

        private long Total(IEnumerable<object> source)
        {
            if (source == null)
            {
                return 0;
            }

            long result = 0;
            foreach (object item in source)
            {
                if (item == null)
                {
                    continue;
                }

                if (this.property == null)
                {
                    // If the type has no such property, this stays null, each item is skipped and
                    // the total is 0.
                    this.property = item.GetType().GetProperty(this.SourceField);
                }

                if (this.property == null)
                {
                    continue;
                }

                object propertyValueObj = this.property.GetValue(item);
                if (propertyValueObj == null)
                {
                    continue;
                }
               
                // Mixed numeric types convert, so values 3, 4L and (short)5 give 12.
                result += Convert.ToInt64(propertyValueObj);
            }

            return result;
        }
    }

    public class InsuraceCustomFunction : AggregateFunction<tInsurance, int>
    {
        public InsuraceCustomFunction()
            : base()
        { 
        }
    }

  



    public class SubInsuraceCustomFunction : AggregateFunction<tSubInsurance, int>
    {
        public SubInsuraceCustomFunction()
            : base()
        {
        }
    }






    public class FarmalBuyInvoiceSumFunction : AggregateFunction<FormalBuyInvoices, Int64>
    {


        public FarmalBuyInvoiceSumFunction()
            : base()
        {
            this.AggregationExpression = items => Total(items);
        }
        private Int64 Total(IEnumerable<FormalBuyInvoices> source)
        {
            // An empty source returns 0, and Phi 1000, Count 3, Discount 500 gives 2500.
            if (source.Count() > 0)
                return source.Select(x => (x.Phi * x.Count - x.Discount)).Sum();
            return 0;
        }

    }


    public class FarmalInvoiceSumFunction : AggregateFunction<FormalFactors, Int64>
    {
        public FarmalInvoiceSumFunction()
            : base()
        {
            this.AggregationExpression = items => Total(items);
        }
        private Int64 Total(IEnumerable<FormalFactors> source)
        {
            if (source.Count() > 0)
                return source.Select(x => (x.Phi * x.Count - x.Discount)).Sum();
            return 0;

        }
    }


    public class FarmalBuyInvoiceSumFunctionWithTax : AggregateFunction<FormalBuyInvoices, Int64>
    {


        public FarmalBuyInvoiceSumFunctionWithTax()
            : base()
        {
            this.AggregationExpression = items => Total(items);
        }
        private Int64 Total(IEnumerable<FormalBuyInvoices> source)
        {
            // Tax and Charges are added per line, so 2500 with Tax 100 and Charges 50 gives 2650.
            if (source.Count() > 0)
                return source.Select(x => (x.Phi * x.Count - x.Discount+x.Tax+x.Charges)).Sum();
            return 0;
        }
    
    }




    public class FarmalInvoiceSumFunctionWithTax : AggregateFunction<FormalFactors, Int64>
    {
        double gnm;
        double gnn;

        public double TaxCoef
        {
            get { return gnm; }
            set 
            {
                // Skips the change notification when the value is unchanged.
                if (gnm == value)
                    return;

                gnm = value;
                OnPropertyChanged("TaxCoef");
            }
        }
        public double RollCoef
        {
            get { return gnn; }
            set 
            {
                if (gnn == value)
                    return;

                gnn = value;
                OnPropertyChanged("RollCoef");
            }
        }
        
        public FarmalInvoiceSumFunctionWithTax()
            : base()
        {
            this.AggregationExpression = items => Total(items);
        }


        private Int64 Total(IEnumerable<FormalFactors> source)
        {
            if (source.Count() > 0)
            {
              
                // The coefficients are fractions added to 1, so 2500 with RollCoef 0.01 and
                // TaxCoef 0.09 gives 2750, and each line is truncated to a whole number before
                // summing.
                return source.Select(x => (Int64)((x.Phi * x.Count - x.Discount)*(1+ RollCoef+ TaxCoef))).Sum();
            }
            return 0;
        }

    }




}
