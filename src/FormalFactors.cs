/*
 * Holds one invoice line, with keys to its header and good, Count, Phi, Discount and a
 * description, plus navigation properties to both parent records.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Salary.Properties;
using PropertyChanged;

namespace Salary
{
    public class FormalFactors : INotifyPropertyChanged
    {
        public int Id { get; set; }
        public int fkHeaderID { get; set; }
        public int fkGoodId { get; set; }
        public int Count { get; set; }
        /// <summary>
        /// Phi is a long here, so it can exceed the int range that the display row type uses for
        /// Phi.
        /// </summary>
        public long Phi { get; set; }
        public int Discount { get; set; }
        public string Description { get; set; }
        public byte[] RowVersion { get; set; }

        public  virtual FormalGoods FormalGoods { get; set; }
        public  virtual FormalFactorHeaders FormalFactorHeaders { get; set; }
        public event PropertyChangedEventHandler PropertyChanged;


        /// <summary>
        /// Adds func to the event when isAdd is true and removes it otherwise, the same way the
        /// header type does.
        /// </summary>
        public void AddPropertyChangedInstance(PropertyChangedEventHandler func, bool isAdd)
        {
            if (isAdd)
            {
                this.PropertyChanged += func;
            }
            else
            {
                this.PropertyChanged -= func;

            }
        }
    }
}
