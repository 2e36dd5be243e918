/*
 * Holds one selectable option for a conflicting field, with its source, value and display form.
 */
namespace Salary.Classes.Database
{
	public class ConcurrencyChoice
	{
		public string Source { get; set; }
		public object Value { get; set; }
		public object Display { get; set; }
	}
}
