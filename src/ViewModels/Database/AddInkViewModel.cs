/*
 * Bindable state for an ink use-and-sell view: the list of ink rows, the selected customer and a
 * busy flag, each raising a change notification only when a different value is assigned.
 */
using Salary.Classes;
using System;
using System.Collections.Generic;
using FirstFloor.ModernUI.Presentation;
using System.Windows;
using EntityState = System.Data.Entity.EntityState;

namespace Salary.ViewModels.Database
{
	class AddInkViewModel : NotifyPropertyChanged
	{
		public IEnumerable<InkUseAndSell> Inks
		{
			get { return _Inks; }
			set
			{
				// The sequence is compared as a whole object, so adding items to the same
				// collection raises no notification here.
				if (object.Equals(_Inks, value))
				{
					return;
				}
				else
				{
					_Inks = value;
					OnPropertyChanged(nameof(Inks));
				}
			}
		}
		private IEnumerable<InkUseAndSell> _Inks;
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
		private bool _Waiting;

		public customers Customer
		{
			get { return _Customer; }
			set
			{
				if (object.Equals(_Customer, value))
				{
					return;
				}
				else
				{
					_Customer = value;
					OnPropertyChanged(nameof(Customer));
				}
			}
		}
		private customers _Customer;
	}
}
