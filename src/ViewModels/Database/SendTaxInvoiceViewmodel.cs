/*
 * Bindable state for sending tax invoices: an observable list of message rows and a busy flag,
 * raising PropertyChanged itself only when a property receives a different value.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Salary.ViewModels.Database
{
	public class SendTaxInvoiceViewmodel : INotifyPropertyChanged
	{

		public ObservableCollection<TaxInvoiceMessage> Rows
		{
			get { return rows; }
			set
			{
				if (object.Equals(rows, value))
				{
					return;
				}
				else
				{
					rows = value;
					OnPropertyChanged(nameof(Rows));
				}
			}
		}
		/// <summary>
		/// Starts as an empty collection, so a bound list has something to show and rows can be
		/// added before any replacement.
		/// </summary>
		ObservableCollection<TaxInvoiceMessage> rows= new ObservableCollection<TaxInvoiceMessage>();
		public bool IsBusy
		{
			get { return isBusy; }
			set
			{
				if (isBusy == value)
				{
					return;
				}
				else
				{
					isBusy = value;
					OnPropertyChanged(nameof(IsBusy));
				}
			}
		}
		private bool isBusy = false;


		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
