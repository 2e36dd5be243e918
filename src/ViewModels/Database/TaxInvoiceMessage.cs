/*
 * Describes one tax invoice: its number, customer name and date, the messages attached to it as
 * text and code pairs, and its status, which starts as InList.
 */
using PropertyChanged;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Salary.ViewModels.Database
{
    
    public class TaxInvoiceMessage : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public int InvoiceNumber { get; set; }
        public string Customer { get; set; }
        public DateTime Date { get; set; }
        public List<Message> Message { get; set; } = new List<Message>();
        public MessageStatus Status { get; set; } = MessageStatus.InList;
    }
    public class Message
    {
        public string Text { get; set; }
        public string Code { get; set; }
    }
    
}
