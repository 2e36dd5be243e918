/*
 * Bindable state for entering several components at once: an explanation text, serials both as a
 * single string and as an array, a component type id, a date and a busy flag. Each setter notifies
 * through the ModernUI base class only on an actual change.
 */
using Salary.Classes;
using System;

namespace Salary.ViewModels.Database
{
	class AddMultipleComponentsViewModel : FirstFloor.ModernUI.Presentation.NotifyPropertyChanged
	{
		public bool Waiting
		{
			get { return _Waiting; }
			set
			{
				if (_Waiting == value)
				{
					return;
				}
				else
				{
					_Waiting = value;
					OnPropertyChanged(nameof(Waiting));
				}
			}
		}
		private bool _Waiting = false;
		public string Explain
		{
			get { return explain; }
			set
			{
				if (string.Equals(explain, value, StringComparison.Ordinal))
				{
					return;
				}
				else
				{
					explain = value;
					OnPropertyChanged(nameof(Explain));
				}
			}
		}
		private string explain;
		public string Serials
		{
			get { return serials; }
			set
			{
				if (string.Equals(serials, value, StringComparison.Ordinal))
				{
					return;
				}
				else
				{
					serials = value;
					OnPropertyChanged(nameof(Serials));
				}
			}
		}
		private string serials;

		public int? CompoentTypeId
		{
			get { return compoentTypeId; }
			set
			{
				// object.Equals on the nullable id treats two nulls as equal, so clearing an
				// already empty selection raises nothing.
				if (object.Equals(compoentTypeId, value))
				{
					return;
				}
				else
				{
					compoentTypeId = value;
					OnPropertyChanged(nameof(CompoentTypeId));
				}
			}
		}
		private int? compoentTypeId;

		public string[] SerialsList
		{
			get { return _SerialsList; }
			set
			{
				// Arrays compare by reference here, so a new array holding the same serials still
				// raises a notification.
				if (object.Equals(_SerialsList, value))
				{
					return;
				}
				else
				{
					_SerialsList = value;
					OnPropertyChanged(nameof(SerialsList));
				}
			}
		}
		private string[] _SerialsList;

		public DateTime Date
		{
			get { return date; }
			set
			{
				if (DateTime.Equals(date, value))
				{
					return;
				}
				else
				{
					date = value;
					OnPropertyChanged(nameof(Date));
				}
			}
		}
		/// <summary>
		/// Defaults to construction time, time of day included.
		/// </summary>
		private DateTime date = DateTime.Now;


	}
}
