/*
 * Code-behind for a WPF page that lists the current company's personnel in a Telerik grid. The
 * grid, the job and bank-account dialogs, and photo uploads all work through one Entity Framework
 * context that Load creates. Grid edits are saved only when the user clicks Save, and leaving the
 * page with pending changes asks for confirmation first. Load also reads up to two biometric
 * device addresses from the company's JSON config. The card buttons then run shell commands over
 * SSH on the first of those devices, from a background task, and update the UI through the
 * Dispatcher.
 */
using FirstFloor.ModernUI.Windows;
using FirstFloor.ModernUI.Windows.Controls;
using Google.Authenticator;
using Salary.Classes;
using Salary.ViewModels.Salaries;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.Entity;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Salary.Pages.SalaryPages
{
  public partial class Persons : UserControl, IPageContent
  {
    /// <summary>
    /// Shared context behind the grid, the dialogs and Save. Load replaces it each time it runs, so
    /// unsaved changes tracked by the previous context are dropped.
    /// </summary>
    private WorkTimeDatabaseEntities db;

    /// <summary>
    /// Filled from BiometricIP[0] and [1]. A slot stays null when the JSON path is missing or the
    /// company row is not found. ManageCards receives both slots, while the SSH commands use only
    /// slot 0.
    /// </summary>
    private string[] DeviceIPs { get; } = new string[2];

    public Persons() => this.InitializeComponent();

    public void OnNavigatingTo(CancelEventArgs e)
    {
      if (User.GetPermission(Actions.ShowSalary, true))
        return;
      e.Cancel = true;
    }

    private async Task Load()
    {
      try
      {
        this.ViewModel.Busy = true;
        this.db = new WorkTimeDatabaseEntities();
        // Include loads each person's job together with the person, so the grid can show the job
        // without further queries.
        IQueryable<tbl_Persons> query = this.db.tbl_Persons.Where(x => x.CompanyId == User.CompanyId).Include(x => x.tJobs);
        await query.LoadAsync();
        // Binding the tracked Local collection means rows added or removed in the grid become
        // Added or Deleted entries in db.
        ObservableCollection<tbl_Persons> local = this.db.tbl_Persons.Local;
        this.grid.ItemsSource = local;
        this.cmbShifts.ItemsSource = await this.db.tbl_WorkShift.Where(x => x.CompanyId == User.CompanyId && x.IsActive).ToArrayAsync();
        this.cmbWorkers.ItemsSource = await this.db.tbl_WorkerType.Where(x => x.CompanyId == User.CompanyId && x.IsActive).ToArrayAsync();
        this.cmbSex.ItemsSource = await this.db.tSex.ToArrayAsync();
        // JSON_VALUE pulls a single array element out of the Confings column. The company id is
        // passed as a SQL parameter.
        this.DeviceIPs[0] = await this.db.Database.SqlQuery<string>("SELECT JSON_VALUE([Confings], '$.BiometricIP[0]') AS name FROM [cfg].[tCompany] where Id = @id", new SqlParameter("@id", User.CompanyId)).FirstOrDefaultAsync();
        this.DeviceIPs[1] = await this.db.Database.SqlQuery<string>("SELECT JSON_VALUE([Confings], '$.BiometricIP[1]') AS name FROM [cfg].[tCompany] where Id = @id", new SqlParameter("@id", User.CompanyId)).FirstOrDefaultAsync();
      }
      catch
      {
        // Any failure reports a connection error. Controls whose sources were not yet assigned
        // keep their earlier sources.
        DatabaseOperator.ConnectError();
      }
      finally
      {
        this.ViewModel.Busy = false;
      }
    }

    public async Task OnNavigatedTo()
    {
      // Runs before Load and pre-selects true in the IsActive filter, so at first the grid shows
      // only active persons.
      this.grid.Columns["IsActive"].ColumnFilterDescriptor.DistinctFilter.AddDistinctValue((object) true);
      await this.Load();
    }

    public void OnNavigatingFrom(CancelEventArgs e)
    {
      // Navigation is cancelled only when there are tracked changes and the user answers No.
      if (!this.db.ChangeTracker.HasChanges() || ModernDialog.ShowMessage("تغییرات ذخیره نشده است. آیا مایل به خروج هستید؟", "", MessageBoxButton.YesNo) != MessageBoxResult.No)
        return;
      e.Cancel = true;
    }

    public void OnNavigatedFrom()
    {
    }

    private void UserControl_Loaded(object sender, RoutedEventArgs e)
    {
    }

    private async void btnSave_Click(object sender, RoutedEventArgs e)
    {
      // Save requires AddWorkingPerson. SaveDatabase persists everything db tracks, including grid
      // edits, job changes and photos.
      if (!User.GetPermission(Actions.AddWorkingPerson))
        return;
      ((GridViewDataControl) this.grid).IsBusy = true;
      await DatabaseOperator.SaveDatabase((DbContext) this.db);
      ((GridViewDataControl) this.grid).IsBusy = false;
    }

    private void grid_AddingNewDataItem(object sender, GridViewAddingNewEventArgs e)
    {
      // Defaults for a row added in the grid. CompanyId keeps the new row inside the company
      // filter that Load applies.
      e.NewObject = (object) new tbl_Persons()
      {
        DateOfBirth = DateTime.Now,
        EntranceDate = DateTime.Now,
        CompanyId = User.CompanyId,
        Password = "123456",
        IsActive = true,
        ComputeIncentiveLeave = new bool?(true)
      };
      ((GridViewDataControl) this.grid).CurrentColumn = ((GridViewDataControl) this.grid).Columns[0];
    }

    private async void BtnJob_Click(object sender, RoutedEventArgs e)
    {
      tbl_Persons dataContext = (sender as Button).CommandParameter as tbl_Persons;
      // When the row is null, the dialog opens with JobId 0 and its result is ignored.
      Jobs jobs = new Jobs(this.db, dataContext == null ? 0 : dataContext.JobId);
      if (jobs.ShowDialog().GetValueOrDefault() && dataContext != null)
      {
        dataContext.JobId = jobs.JobId;
        // The navigation property is set as well as JobId, so the grid shows the new job without a
        // reload.
        dataContext.tJobs = await this.db.tJobs.FindAsync(jobs.JobId);
      }
    }

    private async void BtnLoad_Click(object sender, RoutedEventArgs e) => await this.Load();

    private void BtnBankAccount_Click(object sender, RoutedEventArgs e)
    {
      tbl_Persons p = (sender as Button).CommandParameter as tbl_Persons;
      new BankAccounts(this.db, p).ShowDialog();
    }

    private (string, string) SendSSHCommnad(string commnad)
    {
      // Each call opens its own connection to DeviceIPs[0], runs one command and disposes the
      // client on return. Connection and command exceptions propagate to the caller.
      using (Renci.SshNet.SshClient client = new Renci.SshNet.SshClient(this.DeviceIPs[0], "pi", "YOUR_DEVICE_PASSWORD"))
      {
        client.Connect();
        Renci.SshNet.SshCommand sshCommand = client.CreateCommand(commnad);
        sshCommand.Execute();
        return (sshCommand.Result, sshCommand.Error);
      }
    }

    private async void BtnAddCard_Click(object sender, RoutedEventArgs e)
    {
      if (ModernDialog.ShowMessage("آیا از تعریف کارت مطمئن هستید", "", MessageBoxButton.YesNo) == MessageBoxResult.No)
        return;
      // These card buttons pass the person's boxed int key, not the entity object that the other
      // buttons pass.
      int pkID = (int) (sender as Button).CommandParameter;
      Salary.Classes.SplashScreen splash = new Salary.Classes.SplashScreen(this);
      // Task.Run keeps the blocking SSH calls off the UI thread. Every splash and alert call is
      // therefore marshalled back through Dispatcher.Invoke.
      await Task.Run((Action) (() =>
      {
        try
        {
          this.Dispatcher.Invoke((Action) (() => splash.showWaitIndicator("Insert the card ...")));
          (string result, string error) tuple = this.SendSSHCommnad($"/home/pi/Rollcall set {pkID}");
          // Success is detected only by this substring in stdout. The process is then killed,
          // which the status text calls a restart, and the pkill output is not checked.
          if (tuple.Item1.Contains("Done successfully"))
          {
            this.Dispatcher.Invoke((Action) (() => splash.UpdateStatus("Send restart commnad ...")));
            tuple = this.SendSSHCommnad("sudo /usr/bin/pkill Rollcall");
            this.Dispatcher.Invoke((Action) (() => splash.Close()));
            this.Dispatcher.Invoke((Action) (() => Alert.Show("با موفقیت انجام شد", "ثبت کارت", (UserControl) this)));
          }
          else
          {
            this.Dispatcher.Invoke((Action) (() => splash.Close()));
            // Shows stdout when it is non-empty, otherwise stderr.
            this.Dispatcher.Invoke((Action) (() => Alert.Show(!string.IsNullOrEmpty(tuple.Item1) ? tuple.Item1 : tuple.Item2, "", (UserControl) this)));
          }
        }
        catch (Exception ex)
        {
          // Failures such as an unreachable device or a rejected login close the splash and show
          // the exception message.
          this.Dispatcher.Invoke((Action) (() => splash.Close()));
          this.Dispatcher.Invoke((Action) (() => Alert.Show(ex.Message, "", (UserControl) this)));
        }
      }));
    }

    private async void BtnDeleteCard_Click(object sender, RoutedEventArgs e)
    {
      if (ModernDialog.ShowMessage("آیا از حذف کارت مطمئن هستید", "", MessageBoxButton.YesNo) == MessageBoxResult.No)
        return;
      int pkID = (int) (sender as Button).CommandParameter;
      Salary.Classes.SplashScreen splash = new Salary.Classes.SplashScreen(this);
      await Task.Run((Action) (() =>
      {
        try
        {
          this.Dispatcher.Invoke((Action) (() => splash.showWaitIndicator("Send delete card command ...")));
          (string result, string error) tuple = this.SendSSHCommnad($"/home/pi/Rollcall clear {pkID}");
          if (tuple.Item1.Contains("Done successfully"))
          {
            this.Dispatcher.Invoke((Action) (() => splash.UpdateStatus("Send restart commnad ...")));
            tuple = this.SendSSHCommnad("sudo /usr/bin/pkill Rollcall");
            this.Dispatcher.Invoke((Action) (() => splash.Close()));
            this.Dispatcher.Invoke((Action) (() => Alert.Show("با موفقیت انجام شد", "ثبت کارت", (UserControl) this)));
          }
          else
          {
            this.Dispatcher.Invoke((Action) (() => splash.Close()));
            this.Dispatcher.Invoke((Action) (() => Alert.Show(!string.IsNullOrEmpty(tuple.Item1) ? tuple.Item1 : tuple.Item2, "", (UserControl) this)));
          }
        }
        catch (Exception ex)
        {
          this.Dispatcher.Invoke((Action) (() => splash.Close()));
          this.Dispatcher.Invoke((Action) (() => Alert.Show(ex.Message, "", (UserControl) this)));
        }
      }));
    }

    private void BtnConfig_Click(object sender, RoutedEventArgs e)
    {
      // The configuration dialog is guarded by the AddSalary permission.
      if (!User.GetPermission(Actions.AddSalary))
        return;
      new Configs().ShowDialog();
    }

    private void BtnManageCards_Click(object sender, RoutedEventArgs e)
    {
      // The null-conditional means a sender that is not a Button produces the prompt to pick a
      // person instead of throwing.
      tbl_Persons dataContext = (sender as Button)?.CommandParameter as tbl_Persons;
      if (dataContext == null)
      {
        Alert.Show("لطفاً ابتدا یک پرسنل را انتخاب کنید.", "", (UserControl) this);
      }
      else
        new ManageCards(dataContext, this.DeviceIPs).ShowDialog();
    }

    private async void BtnUploadImage_Click(object sender, RoutedEventArgs e)
    {
      tbl_Persons selectedPerson = (sender as Button)?.CommandParameter as tbl_Persons;
      if (selectedPerson == null)
      {
        Alert.Show("لطفاً ابتدا یک پرسنل را انتخاب کنید.", "", (UserControl) this);
      }
      else
      {
        // Photos are keyed by the person's pkID. FindAsync checks entities already tracked by db
        // before querying the database.
        tPersonPhoto tPersonPhoto = await this.db.tPersonPhoto.FindAsync(new object[1]
        {
          (object) selectedPerson.pkID
        });
        // Answering No to the replace prompt leaves the existing photo unchanged.
        if (tPersonPhoto != null && ModernDialog.ShowMessage("عکس قبلی برای این پرسنل موجود است. آیا می\u200Cخواهید آن را جایگزین کنید؟", "آپلود عکس", MessageBoxButton.YesNo) == MessageBoxResult.No)
          return;
        Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog()
        {
          Filter = "PNG Files (*.png)|*.png",
          Title = "انتخاب عکس کاربر"
        };
        if (!openFileDialog.ShowDialog().GetValueOrDefault())
          return;
        try
        {
          byte[] photoBytes;
          using (Stream fileStream = openFileDialog.OpenFile())
          {
            using (BinaryReader binaryReader = new BinaryReader(fileStream))
              photoBytes = binaryReader.ReadBytes((int) fileStream.Length);
          }
          // An existing photo is updated in place; otherwise a new row is added. Either way the
          // change is only tracked until Save is clicked.
          if (tPersonPhoto != null)
          {
            tPersonPhoto.Photo = photoBytes;
          }
          else
          {
            tPersonPhoto personPhoto = new tPersonPhoto()
            {
              PersonId = selectedPerson.pkID,
              Photo = photoBytes
            };
            this.db.tPersonPhoto.Add(personPhoto);
          }
          Alert.Show("عکس با موفقیت آپلود شد. لطفاً برای ذخیره در پایگاه داده، دکمه ذخیره را بزنید.", "آپلود عکس", (UserControl) this);
        }
        catch (Exception ex)
        {
          Alert.Show("خطا در آپلود عکس: " + ex.Message, "خطا", (UserControl) this);
        }
      }
    }
  }
}
