/*
 * Holds the rows shown while VAT messages are sent: a busy flag and an observable list of entries.
 * Each entry has a number, a name, a message text and a send status.
 */
using PropertyChanged;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Salary.ViewModels.Database
{
    public class SendVATMessageViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public bool IsBusy { get; set; }
        public ObservableCollection<VATMessage> Rows { get; set; } = new ObservableCollection<VATMessage>();
    }
    public class VATMessage : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public int Number { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// New entries start with empty text and the InList status.
        /// </summary>
        public string Message { get; set; } = string.Empty;
        public MessageStatus Status { get; set; } = MessageStatus.InList;
    }
}
