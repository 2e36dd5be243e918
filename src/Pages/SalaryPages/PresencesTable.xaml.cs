/*
 * Window that shows one month of presences for a work shift, passing the presences, holidays,
 * shift, year and month straight to the table control's Update in the constructor.
 */
using FirstFloor.ModernUI.Windows.Controls;
using Salary.Classes;
using Salary.Controls;
using Salary.Models;
using System.Collections.Generic;
using System.Data.Entity;
using System.Windows;
using System.Windows.Controls;
using DocumentFormat.OpenXml.Wordprocessing;

namespace Salary.Pages.SalaryPages
{
    public partial class PresencesTable : ModernWindow
    {
        public PresencesTable(List<tbl_Presences> presences, List<tbl_Holidays> holidays, tbl_WorkShift workShift, int year, int month)
        {
            InitializeComponent();
            this.table.Update(presences, holidays, workShift, year, month);
        }
    }
}
