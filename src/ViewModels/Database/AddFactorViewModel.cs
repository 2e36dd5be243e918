/*
 * Bindable state for a factor-entry view: the factor header being edited and a busy flag, both
 * notifying through the ModernUI base class only when the assigned value differs from the current
 * one.
 */
using Salary.Classes;
using Salary.ViewModels.Letters;
using System;
using FirstFloor.ModernUI.Presentation;
using System.Windows;
using EntityState = System.Data.Entity.EntityState;

namespace Salary.ViewModels.Database
{
	class AddFactorViewModel : NotifyPropertyChanged
	{

		public FormalFactorHeaders Factor
		{
			get { return _Factor; }
			set
			{
				if (object.Equals(_Factor, value))
				{
					return;
				}
				else
				{
					_Factor = value;
					OnPropertyChanged(nameof(Factor));
				}
			}
		}
		private FormalFactorHeaders _Factor;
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

	}
}
