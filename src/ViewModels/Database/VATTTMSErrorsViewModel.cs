/*
 * Holds error rows for display: a busy flag and a list of entries. Each entry has a number, a
 * name, a status that starts at InList, and a list of error messages.
 */
using PropertyChanged;
using System.Collections.Generic;
using System.ComponentModel;

namespace Salary.ViewModels.Database
{
    public class VATTTMSErrorsViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public bool IsBusy { get; set; }
        /// <summary>
        /// Rows starts null, so a list must be assigned before rows are added.
        /// </summary>
        public List<TTMSError> Rows { get; set; }
    }
    public class TTMSError
    {
        public int Number { get; set; }
        public string Name { get; set; }
        public List<TTMSErrorDetail> Errors { get; set; }
        public MessageStatus Status { get; set; } = MessageStatus.InList;
    }
    public class TTMSErrorDetail
    {
        public TTMSErrorDetail(string message)
        {
            Message = message;
        }
        public string Message { get; set; }
    }
}
