/*
 * Window that shows the text of Models\Sample.txt from the application's base directory; if the
 * file is missing, the constructor throws.
 */
using FirstFloor.ModernUI.Windows.Controls;
using System;
using System.IO;

namespace Salary.Pages.SalaryPages
{
    public partial class SampleFile : ModernWindow
    {
        public SampleFile()
        {
            InitializeComponent();
            txt.Text = File.ReadAllText(AppDomain.CurrentDomain.BaseDirectory + @"\Models\Sample.txt");
        }
    }
}
