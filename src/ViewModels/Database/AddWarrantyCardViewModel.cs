/*
 * Drives a warranty-card form with the database context, the card, the candidate component serials
 * and a busy flag. Once Database and WarrantyCard are set, AddPWarrantyPropertyChanged hooks a
 * handler onto the card. While adding, a model or start-date change recomputes the warranty end
 * from the product's period; any model change also reloads the serials whose type belongs to that
 * product. Each database step runs inside RunFunctionWithTryAsync, which shows the busy flag
 * around it.
 */
using Salary.Classes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Documents;
using Telerik.Windows.Controls;

namespace Salary.ViewModels.Database
{
	class AddWarrantyCardViewModel : FirstFloor.ModernUI.Presentation.NotifyPropertyChanged
	{

		public DatabaseEntities Database
		{
			get { return _Database; }
			set
			{
				if (object.Equals(_Database, value))
				{
					return;
				}
				else
				{
					_Database = value;
					OnPropertyChanged(nameof(Database));
				}
			}
		}
		private DatabaseEntities _Database;

		public bool IsAddingMode
		{
			get { return _IsAddingMode; }
			set
			{
				if (_IsAddingMode == value)
				{
					return;
				}
				else
				{
					_IsAddingMode = value;
					OnPropertyChanged(nameof(IsAddingMode));
				}
			}
		}
		private bool _IsAddingMode = false;
		public List<Salary.vComponents> Serials
		{
			get { return _Serials; }
			set
			{
				if (object.Equals(_Serials, value))
				{
					return;
				}
				else
				{
					_Serials = value;
					OnPropertyChanged(nameof(Serials));
				}
			}
		}
		private List<Salary.vComponents> _Serials;
		public WarrantyCards WarrantyCard
		{
			get { return __WarrantyCard; }
			set
			{
				if (object.Equals(__WarrantyCard, value))
				{
					return;
				}
				else
				{
					__WarrantyCard = value;
					OnPropertyChanged(nameof(WarrantyCard));
				}
			}
		}
		private WarrantyCards __WarrantyCard;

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
		public void AddPWarrantyPropertyChanged()
		{
			__WarrantyCard.AddPropertyChangedInstance(WarrantyPropertyChaned, true);
		}
		private async void WarrantyPropertyChaned(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName ==nameof(WarrantyCards.fkModel) || e.PropertyName ==nameof(WarrantyCards.WarrantyStart))
			{
				// The end date is recomputed only in adding mode and only for a positive model id.
				if (IsAddingMode && __WarrantyCard.fkModel > 0)
				{
					await RunFunctionWithTryAsync(async () =>
					{
						var product = await Database.Products.FirstOrDefaultAsync(x => x.ProductId == __WarrantyCard.fkModel);
						int warrantyPeriod;
						var customer = await Database.customers.FirstOrDefaultAsync(x => x.customerID == WarrantyCard.fkCustomerId);
						// A customer type id of 6 selects the product's b2b period; any other type
						// id selects the b2c one.
						if (customer.fkCustomerTypeID == 6)
						{
							warrantyPeriod = product.b2bWarrantyPeriod;
						}
						else
						{
							warrantyPeriod = product.b2cWarrantyPeriod;
						}

						// AddMonths moves by whole months and clamps the day to the target month's
						// length, so a 12-month period ends on the same day one year later.
						__WarrantyCard.WarrantyEnd = __WarrantyCard.WarrantyStart.AddMonths(warrantyPeriod);
					});

				}
			}
			if (e.PropertyName == nameof(WarrantyCards.fkModel))
			{
				await RunFunctionWithTryAsync(async () =>
				{

					// Include loads the product's types in the same query; SingleAsync throws on
					// no match or several, and the wrapper then ends the step with Serials
					// unchanged.
					var product = await Database.Products.Include(x => x.type).SingleAsync(x => x.ProductId == WarrantyCard.fkModel);

					var types = product.type.Select(x => x.ID);
					var seriallist = await Database.vComponents.Where(x => types.Contains(x.TypeId)).ToListAsync();
					this.Serials = seriallist;
				});
			}

		}
		/// <summary>
		/// Sets Waiting for the duration of func; an exception ends the step without being
		/// rethrown, and finally clears Waiting either way.
		/// </summary>
		private async Task RunFunctionWithTryAsync(Func<Task> func)
		{
			try
			{
				Waiting = true;
				await func();
			}
			catch
			{
			}
			finally
			{
				Waiting = false;
			}
		}

	}
}
