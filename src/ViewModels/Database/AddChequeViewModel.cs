/*
 * Bindable state for a cheque-entry view: company, issue date, cheque book id, payee name and
 * national number, a cheque list and a busy flag. It implements INotifyPropertyChanged itself, and
 * every setter returns early when the value is unchanged, so bound controls refresh only on a real
 * change.
 */
using Salary.Classes;
using Salary.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Salary.ViewModels.Letters;
using System.Windows;

#nullable  enable 
namespace Salary.ViewModels.Database
{
	class AddChequeViewModel : INotifyPropertyChanged
	{
		public string CompanyName
		{
			get { return companyName; }
			set
			{
				// Ordinal comparison, so strings that differ only in case or in a culture-specific
				// form count as different and raise a notification.
				if (string.Equals(companyName, value, StringComparison.Ordinal))
				{
					return;
				}
				else
				{
					companyName = value;
					OnPropertyChanged(nameof(CompanyName));
				}
			}
		}
		private string? companyName;

		public DateTime IssueDate
		{
			get { return issueDate; }
			set
			{
				// DateTime.Equals compares ticks, so a value that differs only in time of day
				// still counts as a change.
				if (DateTime.Equals(issueDate, value))
				{
					return;
				}
				else
				{
					issueDate = value;
					OnPropertyChanged(nameof(IssueDate));
				}
			}
		}
		/// <summary>
		/// Starts at the moment the view model is constructed, with the time of day included rather
		/// than midnight.
		/// </summary>
		DateTime issueDate = DateTime.Now;

		public int ChequeBookId
		{
			get { return chequeBookId; }
			set
			{
				if (chequeBookId == value)
				{
					return;
				}
				else
				{
					chequeBookId = value;
					OnPropertyChanged(nameof(ChequeBookId));
				}
			}
		}
		private int chequeBookId;

		public string Name
		{
			get { return name; }
			set
			{
				if (string.Equals(name, value, StringComparison.Ordinal))
				{
					return;
				}
				else
				{
					name = value;
					OnPropertyChanged(nameof(Name));
				}
			}
		}
		private string name;

		public string NationalNo
		{
			get { return nationalNo; }
			set
			{
				if (string.Equals(nationalNo, value, StringComparison.Ordinal))
				{
					return;
				}
				else
				{
					nationalNo = value;
					OnPropertyChanged(nameof(NationalNo));
				}
			}
		}
		private string? nationalNo;

		public IEnumerable<Cheques> Cheques
		{
			get { return cheques; }
			set
			{
				if (object.Equals(cheques, value))
				{
					return;
				}
				else
				{
					cheques = value;
					OnPropertyChanged(nameof(Cheques));
				}
			}
		}
		private IEnumerable<Cheques> cheques;


		public bool Waiting
		{
			get { return waiting; }
			set
			{
				if (waiting == value)
				{
					return;
				}
				else
				{
					waiting = value;
					OnPropertyChanged(nameof(Waiting));
				}
			}
		}
		private bool waiting = false;

		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged(string propertyName)
		{
			// The null-conditional call skips raising the event when no handler is subscribed.
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
