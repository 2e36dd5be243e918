/*
 * Offers a pick list of jobs and returns the chosen job's Id through JobId, with DialogResult set
 * to true on OK. The job list is read once with change tracking turned off and cached in a static
 * property. Every later instance of the dialog reuses that cache. A separate value converter turns
 * a person's numeric key into that person's full name.
 */
using DevExpress.Xpf.Core;
using Salary.Classes;
using System;
using System.Data.Entity;
using System.Linq;
using System.Windows;

namespace Salary.Pages.SalaryPages
{
    public partial class Jobs : ThemedWindow
    {
        WorkTimeDatabaseEntities Database;
        /// <summary>
        /// Static, so every instance of the dialog shares it; after the first successful load the
        /// database is not queried again during the process.
        /// </summary>
        static tJobs[] JobList { get; set; }
        public int JobId { get; set; }

        public Jobs(WorkTimeDatabaseEntities db, int jobId)
        {
            InitializeComponent();
            Loaded += Jobs_Loaded;
            grid.IsBusy = true;
            BtnOK.IsEnabled = false;
            Database = db;
            JobId = jobId;
        }

        async void Jobs_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (JobList == null || JobList.Length == 0)
                {
                    // AsNoTracking returns entities that the shared context does not track, so the
                    // cached rows stay independent of that context.
                    JobList = await Database.tJobs.AsNoTracking().ToArrayAsync();

                }
                grid.ItemsSource = JobList;
                // Preselects the job passed into the constructor; when no job matches, nothing is
                // selected.
                grid.SelectedItem = JobList.FirstOrDefault(x => x.Id == JobId);
                grid.IsBusy = false;
                BtnOK.IsEnabled = true;

                if (grid.SelectedItem != null)
                {
                    grid.ScrollIntoView(grid.SelectedItem);
                }
            }
            catch
            {
                DatabaseOperator.ConnectError();
                Close();
            }
        }

        private void BtnOK_Click(object sender, RoutedEventArgs e)
        {
            // Without a selected row, OK does nothing and the dialog stays open.
            var selectedItem = grid.SelectedItem as tJobs;
            if (selectedItem != null)
            {
                JobId = selectedItem.Id;
                DialogResult = true;
                Close();
            }
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }
    }


    /// <summary>
    /// تبدیل کننده شماره پرسنلی به نام پرسنلی
    /// </summary>
    public class PersonNameConverter : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// Takes an int key and looks up the person with the same pkID in
        /// AddInsurance.Instance.Persons, returning FullName. It returns null when the value is
        /// null or when that collection is not available.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            int pkId = (int)value;

            var source = AddInsurance.Instance?.Persons;
            if (source == null)
            {
                return null;
            }

            return source.First(x => x.pkID == pkId).FullName;
        }

        /// <summary>
        /// Returns null, so the converter only works from the key to the name.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
