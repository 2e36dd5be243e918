/*
 * Backs a customer screen: it loads the company's customers into an Entity Framework context,
 * tracks the chosen customer and address, records archive receipts, and sends accounting and
 * deposit notices by SMS, Telegram or WhatsApp. FillData builds a fresh DatabaseEntities on a
 * background task and exposes its local customer cache, and later saves and queries go through
 * that same DataBase instance. Choosing a customer resets the form's SMS and package fields and
 * rebuilds three address lines from its default address. The send commands fill settings templates
 * with Persian-formatted numbers and shortened links, hand them to SendMessage, and report the
 * outcome with Alert.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using FirstFloor.ModernUI.Presentation;
using Salary.Classes;
using Salary.Pages.Database;
using Salary.Properties;
using Salary.Reports.DatabaseReports;
using Telerik.Windows.Controls;
using Ribbon = DevExpress.Xpf.Ribbon.Ribbon;

namespace Salary.ViewModels.Database;

/// <summary>
/// Acts as a bindable view model whose properties raise PropertyChanged only when the value really
/// changes, and which reports field errors to the UI through IDataErrorInfo.
/// </summary>
public class HomeViewModel : NotifyPropertyChanged, IDataErrorInfo
{
    #region Declerations

    #region Properties

    #region Returned Values

    /// <summary>
    /// This static list is rebuilt by every constructor call, so all instances share the list made
    /// by the latest one.
    /// </summary>
    public static List<TRemittanceType> RemittanceTypes;

    /// <summary>
    /// FillData replaces this context on each load. The archive save and the report ID lookup run
    /// against whichever instance is current at that moment.
    /// </summary>
    public DatabaseEntities DataBase
    {
        get => _DataBase;
        set
        {
            if (Equals(_DataBase, value))
            {
                return;
            }

            _DataBase = value;
            OnPropertyChanged("DataBase");
        }
    }

    /// <summary>
    /// Assigning a non-null customer clears the per-customer form state before notifying. Assigning
    /// null only stores the value, so the previous address lines and SMS fields stay on screen.
    /// </summary>
    public customers SelectedCustomer
    {
        get => _SelectedCustomer;
        set
        {
            if (Equals(_SelectedCustomer, value))
            {
                return;
            }

            try
            {
                _SelectedCustomer = value;

                // The order inside this block matters. AlterCompanyName is cleared before
                // SelectedAddress is set, so MakeAddress falls back to the customer's own company
                // name.
                if (value != null)
                {
                    Services = null;
                    Inks = null;
                    SelectedAccountNumber = null;
                    AddressLine3 = null;
                    AddressLine1 = AddressLine2 = null;
                    this.NoPackages = 1;
                    this.PackageValue = 0;
                    this.PackageIncludeInvoice = false;
                    this.PackageIncludeService = false;
                    // The accounting phone number is stored as text. Anything that does not parse
                    // as a long, including null or an empty string, gives 0.
                    if (long.TryParse(value.AccountingSMSPhoneNo, out var no))
                    {
                        SendSMSNumber = no;
                    }
                    else
                    {
                        SendSMSNumber = 0;
                    }

                    SendSMSDept = 0;
                    this.SendSMSFactor = 0;
                    this.SendSMSSendAccountNo = false;
                    this.FactorCode = 0;
                    SendSMSAccOther = string.Empty;
                    SendSMSMoney = 0;
                    SendSMSDepositOther = string.Empty;
                    SendSMSAccountNo = string.Empty;
                    SendSMSAccountOwner = string.Empty;

                    CustomerNameEqual = string.Empty;
                    Explain = null;
                    AlterCompanyName = null;

                    // First throws when the default index matches none of the customer's
                    // addresses. The catch below then reports a connection error, and
                    // SelectedCustomer's change notification is skipped.
                    if (value.DefaultAddressIndex != null)
                    {
                        SelectedAddress =  value.Addresses.First(x=>x.pkID == value.DefaultAddressIndex);
                    }
                    else
                    {
                        // The previous customer's address is not kept for this one.
                        SelectedAddress = null;
                    }
                }

                OnPropertyChanged("SelectedCustomer");
            }
            catch
            {
                DatabaseOperator.ConnectError();
            }
        }
    }

    /// <summary>
    /// Builds the three printable address lines from an address. A null address leaves the lines
    /// untouched. For province P, city C, street S, company N and postal code Z, line one reads
    /// "استان P | شهر C | S - شرکت محترم N - کدپستی Z". The street part and the postal-code part
    /// are dropped when they are empty.
    /// </summary>
    private void MakeAddress(Addresses value,string alterName)
    {
        if (value != null)
        {
            var dash = " - ";
            var address = "استان " + value.Ostan.Title + " | شهر " + value.Shahrestan.Title + " | ";
            // A non-blank alternate name overrides the customer's registered company name. A name
            // made only of whitespace counts as blank.
            var comnapyName = string.IsNullOrWhiteSpace(alterName)?value.customers.CampanyName: alterName;
            if (!string.IsNullOrEmpty(value.Address))
            {
                address += value.Address + dash + "شرکت محترم " + comnapyName;
            }
            else
            {
                address += "شرکت محترم " + comnapyName;
            }

            if (!string.IsNullOrEmpty(value.PostalCode))
            {
                address += dash + "کدپستی " + value.PostalCode;
            }

            AddressLine1 = address;
            AddressLine2 = "تلفن : " + value.Phone;
            AddressLine3 = value.Name + "   " + value.Mobile;
        }
    }

    /// <summary>
    /// Each new address rebuilds the address lines at once, using the current alternate company
    /// name. Any exception thrown while reading the address's province, city or customer is
    /// reported as a connection error instead of reaching the binding.
    /// </summary>
    public Addresses SelectedAddress
    {
        get => this._SelectedAddress;
        set
        {
            if (Equals(this._SelectedAddress, value))
            {
                return;
            }

            try
            {
                this._SelectedAddress = value;
                MakeAddress(value,AlterCompanyName);
                OnPropertyChanged("SelectedAddress");
            }
            catch
            {
                DatabaseOperator.ConnectError();
            }
        }
    }

    /// <summary>
    /// Starts at 1 and goes back to 1 whenever a new customer is selected.
    /// </summary>
    private int _NoPackages=1;

    public int NoPackages 
    { 
        get => this._NoPackages; 
        set
        {
            if (this._NoPackages == value)
            {
                return;
            }

            this._NoPackages = value;
            OnPropertyChanged(nameof(NoPackages));
        }
    }
    
    
    private bool _PackageIncludeInvoice;

    public bool PackageIncludeInvoice 
    { 
        get => this._PackageIncludeInvoice; 
        set
        {
            if (this._PackageIncludeInvoice == value)
            {
                return;
            }

            this._PackageIncludeInvoice = value;
            OnPropertyChanged(nameof(PackageIncludeInvoice));
        }
    }


    private bool _PackageIncludeService;

    public bool PackageIncludeService 
    { 
        get => this._PackageIncludeService; 
        set
        {
            if (this._PackageIncludeService == value)
            {
                return;
            }

            this._PackageIncludeService = value;
            OnPropertyChanged(nameof(PackageIncludeService));
        }
    }
    
    /// <summary>
    /// Nullable so the field can be left empty. It starts at 0 and is reset to 0 when a new
    /// customer is selected.
    /// </summary>
    private long? _PackageValue=0;

    public long? PackageValue 
    { 
        get => this._PackageValue; 
        set
        {
            if (this._PackageValue == value)
            {
                return;
            }

            this._PackageValue = value;
            OnPropertyChanged(nameof(PackageValue));
        }
    } 
    
    public tbl_Door2doorServices Door2DoorService
    {
        get => door2doorMethod;
        set
        {
            if (Equals(door2doorMethod, value))
            {
                return;
            }

            door2doorMethod = value;
            OnPropertyChanged("Door2DoorService");
        }
    }

    public string AddressLine1
    {
        get => _AddressLine1;
        set
        {
            if (string.Equals(_AddressLine1, value, StringComparison.Ordinal))
            {
                return;
            }

            _AddressLine1 = value;
            OnPropertyChanged("AddressLine1");
        }
    }

    public string AddressLine2
    {
        get => _AddressLine2;
        set
        {
            if (string.Equals(_AddressLine2, value, StringComparison.Ordinal))
            {
                return;
            }

            _AddressLine2 = value;
            OnPropertyChanged("AddressLine2");
        }
    }

    public string AddressLine3
    {
        get => _AddressLine3;
        set
        {
            if (string.Equals(_AddressLine3, value, StringComparison.Ordinal))
            {
                return;
            }

            _AddressLine3 = value;
            OnPropertyChanged("AddressLine3");
        }
    }

    public TransfersMothods TransferMethod
    {
        get => transferMethod;
        set
        {
            if (Equals(transferMethod, value))
            {
                return;
            }

            transferMethod = value;
            OnPropertyChanged("TransferMethod");
        }
    }

    public TRemittanceType RemittanceType
    {
        get => remittanceType;
        set
        {
            if (Equals(remittanceType, value))
            {
                return;
            }

            remittanceType = value;
            OnPropertyChanged("RemittanceType");
        }
    }

    /// <summary>
    /// Turning this on or off starts a full reload right away without awaiting it. FillData reads
    /// the new value because the field is assigned before the call.
    /// </summary>
    public bool ViewInactiveCustomers
    {
        get => viewInactiveCustomers;
        set
        {
            if (value == viewInactiveCustomers)
            {
                return;
            }

            viewInactiveCustomers = value;
            _ = FillData(true);
            OnPropertyChanged("ViewInactiveCustomers");
        }
    }

    /// <summary>
    /// When it is not empty, this text replaces the company name in deposit SMS bodies.
    /// </summary>
    public string CustomerNameEqual
    {
        get => customerNameEuql;
        set
        {
            if (string.Equals(customerNameEuql, value))
            {
                return;
            }

            customerNameEuql = value;
            OnPropertyChanged("CustomerNameEqual");
        }
    }

    public string Explain
    {
        get => explain;
        set
        {
            if (string.Equals(explain, value, StringComparison.Ordinal))
            {
                return;
            }

            explain = value;
            OnPropertyChanged("Explain");
        }
    }

    /// <summary>
    /// Changing the alternate name rebuilds the address lines from the current address. A null
    /// address leaves the lines as they are.
    /// </summary>
    public string AlterCompanyName
    {
        get => alterCompanyName;
        set
        {
            if (string.Equals(alterCompanyName, value, StringComparison.Ordinal))
            {
                return;
            }

            alterCompanyName = value;
            MakeAddress(SelectedAddress,value);
            OnPropertyChanged("AlterCompanyName");
        }
    }

    /// <summary>
    /// After a full refresh this holds the context's Local collection, so entities loaded into that
    /// context show up here.
    /// </summary>
    public ObservableCollection<customers> Customers
    {
        get => _Customers;
        set
        {
            if (Equals(_Customers, value))
            {
                return;
            }

            _Customers = value;
            OnPropertyChanged("Customers");
        }
    }

    public ICollection<tbl_ServiceHeader> Services
    {
        get => _Services;
        set
        {
            if (Equals(_Services, value))
            {
                return;
            }

            _Services = value;
            OnPropertyChanged("Services");
        }
    }

    public ICollection<InkUseAndSell> Inks
    {
        get => _Inks;
        set
        {
            if (Equals(_Inks, value))
            {
                return;
            }

            _Inks = value;
            OnPropertyChanged("Inks");
        }
    }

    /// <summary>
    /// Turned on by loads and sends and turned off in their finally blocks.
    /// </summary>
    public bool Waiting
    {
        get => _Waiting;
        set
        {
            if (_Waiting == value)
            {
                return;
            }

            _Waiting = value;
            OnPropertyChanged("Waiting");
        }
    }

    public AccountNumbers SelectedAccountNumber
    {
        get => _SelectedAccountNumber;
        set
        {
            if (Equals(_SelectedAccountNumber, value))
            {
                return;
            }

            _SelectedAccountNumber = value;
            OnPropertyChanged("SelectedAccountNumber");
        }
    }

    /// <summary>
    /// Filled only on a full refresh, from the locally loaded custom SMS rows of type 4.
    /// </summary>
    public List<tbl_CustomSMSs> WarrantySMSs
    {
        get => this._WarrantySMSs;
        set
        {
            if (Equals(this._WarrantySMSs, value))
            {
                return;
            }

            this._WarrantySMSs = value;
            OnPropertyChanged("WarrantySMSs");
        }
    }

    public tbl_CustomSMSs SelectedWarantyCustomSMS
    {
        get => this._SelectedWarantyCustomSMS;
        set
        {
            if (Equals(this._SelectedWarantyCustomSMS, value))
            {
                return;
            }

            this._SelectedWarantyCustomSMS = value;
            OnPropertyChanged("SelectedWarantyCustomSMS");
        }
    }

    #endregion Returned Values

    #region Commands

    public ICommand AddArchiveCommand
    {
        get => _AddArchiveCommand;
        private set
        {
            if (Equals(_AddArchiveCommand, value))
            {
                return;
            }

            _AddArchiveCommand = value;
            OnPropertyChanged("AddArchiveCommand");
        }
    }

    public ICommand ChangeAddressCommand
    {
        get => this._ChangeAddressCommand;
        private set
        {
            if (Equals(this._ChangeAddressCommand, value))
            {
                return;
            }

            this._ChangeAddressCommand = value;
            OnPropertyChanged("ChangeAddressCommand");
        }
    }

    public ICommand AddAccSMSCommand
    {
        get => _AddAccSMSCommand;
        private set
        {
            if (Equals(_AddAccSMSCommand, value))
            {
                return;
            }

            _AddAccSMSCommand = value;
            OnPropertyChanged("AddAccSMSCommand");
        }
    }

    public ICommand AddDepositeSMSCommand
    {
        get => _AddDepositeSMSCommand;
        private set
        {
            if (Equals(_AddDepositeSMSCommand, value))
            {
                return;
            }

            _AddDepositeSMSCommand = value;
            OnPropertyChanged("AddDepositeSMSCommand");
        }
    }

    public ICommand AddDepositeAutoSMSCommand
    {
        get => _AddDepositeAutoSMSCommand;
        private set
        {
            if (Equals(_AddDepositeAutoSMSCommand, value))
            {
                return;
            }

            _AddDepositeAutoSMSCommand = value;
            OnPropertyChanged("AddDepositeAutoSMSCommand");
        }
    }

    public ICommand SendWarranySMSCommnad
    {
        get => _SendWarranySMSCommnad;
        private set
        {
            if (Equals(_SendWarranySMSCommnad, value))
            {
                return;
            }

            _SendWarranySMSCommnad = value;
            OnPropertyChanged("SendWarranySMSCommnad");
        }
    }

    #endregion Commands

    #endregion Properties

    #region Fields

    private ObservableCollection<customers> _Customers;
    private customers _SelectedCustomer;
    private Addresses _SelectedAddress;
    private ICollection<tbl_ServiceHeader> _Services;
    private ICollection<InkUseAndSell> _Inks;
    private string _AddressLine1;
    private string _AddressLine2;
    private string _AddressLine3;
    private bool _Waiting;
    private tbl_Door2doorServices door2doorMethod;
    private TransfersMothods transferMethod;
    private TRemittanceType remittanceType;
    private bool viewInactiveCustomers;
    private string customerNameEuql;
    private string alterCompanyName;
    private DatabaseEntities _DataBase;
    private string explain;
    private AccountNumbers _SelectedAccountNumber;
    private List<tbl_CustomSMSs> _WarrantySMSs;
    private tbl_CustomSMSs _SelectedWarantyCustomSMS;
    private ICommand _AddArchiveCommand;
    private ICommand _ChangeAddressCommand;
    private ICommand _AddAccSMSCommand;
    private long _SendSMSNumber;
    private long _SendSMSDept;
    private long _SendSMSFactor;
    private long _FactorCode;
    private bool _SendSMSSendAccountNo;
    private string _SendSMSAccOther;
    private ICommand _AddDepositeSMSCommand;
    private ICommand _AddDepositeAutoSMSCommand;
    private ICommand _SendWarranySMSCommnad;
    private long _SendSMSMoney;
    private string _SendSMSAccountNo;
    private string _SendSMSDepositOther;

    #endregion Fields

    #endregion Declerations

    #region Constructor

    /// <summary>
    /// Wires each command to its handler. It then sets the default remittance type through the
    /// field, so no change notification is raised for it.
    /// </summary>
    public HomeViewModel()
    {
        AddArchiveCommand = new DelegateCommand(AddArchive);
        AddAccSMSCommand = new DelegateCommand(AddAccSMS);
        AddDepositeSMSCommand = new DelegateCommand(AddAccDeposite);
        AddDepositeAutoSMSCommand = new DelegateCommand(AddAccDepositeAuto);
        SendWarranySMSCommnad = new DelegateCommand(SendWarranySMS);
        ChangeAddressCommand = new DelegateCommand(ChangeAddress);

        // The first entry becomes the default remittance type, and AddAccDeposite picks its
        // message template from these enum values.
        RemittanceTypes =
        [
            new TRemittanceType(RemittanceTypeEnum.Sahab, "کارت به کارت"),
            new TRemittanceType(RemittanceTypeEnum.Paya, "پایا"),
            new TRemittanceType(RemittanceTypeEnum.Satna, "ساتنا"),
            new TRemittanceType(RemittanceTypeEnum.Pol, "پل"),
            new TRemittanceType(RemittanceTypeEnum.Resalat, "بانک رسالت")
        ];

        remittanceType = RemittanceTypes[0];
    }

    #endregion Constructor

    #region Methods

    

    /// <summary>
    /// Loads customers and custom SMS rows into a brand-new context on the thread pool. It returns
    /// true on success and false after reporting a connection error. Waiting stays raised from the
    /// start until the task ends, whatever the outcome.
    /// </summary>
    public async Task<bool> FillData(bool fullRefresh, bool replacePersianText = false)
    {
        Waiting = true;
        try
        {
            await Task.Run(delegate
            {
                DataBase = new DatabaseEntities();

                // When requested, a stored procedure runs over the whole database before anything
                // is read.
                if (replacePersianText)
                {
                    DataBase.Database.ExecuteSqlCommand("EXEC dbo.ReplacePersainTextOnAllTables");
                }

                // Rows are limited to the logged-in user's company. Inactive customers (status 3)
                // are filtered out unless the user chose to see them.
                var cust = DataBase.customers.Where(
                    x => x.MasterComanyId == User.CompanyId);

                if (ViewInactiveCustomers)
                {
                    cust = cust.Where(x => true);
                }
                else
                {
                    cust = cust.Where(x => x.fkCustomerStatusID != 3);
                }

                // Without the supplier permission, only customers of a type other than 3 are
                // loaded into the local cache, so they are the only ones that appear in Customers.
                if (User.GetPermission(Actions.CanViewSuppliers, false) == false)
                {
                    cust.Where(x => x.fkCustomerTypeID != 3).Load();
                }
                else
                {
                    cust.Load();
                }

                DataBase.tbl_CustomSMSs.Load();

                // The property is read only so that its getter runs here on the background task.
                // The value itself is discarded.
                _ = DatabaseOperator.MiscellaneousCustomerId;

                // With fullRefresh false, the new context is still loaded and becomes DataBase,
                // but Customers and WarrantySMSs keep their previous collections.
                if (fullRefresh)
                {
                    Customers = DataBase.customers.Local;
                    WarrantySMSs = DataBase.tbl_CustomSMSs.Local.Where(x => x.fkTypeId == 4).ToList();
                }
            });
        }
        catch
        {
            DatabaseOperator.ConnectError();
            return false;
        }
        finally
        {
            Waiting = false;
        }

        return true;
    }

    /// <summary>
    /// Adds an archive receipt for the selected customer, saves it, then prints it. Without a
    /// selected customer nothing is added and the error is reported.
    /// </summary>
    public async void AddArchive(object obj)
    {
        // A user without the AddArchive permission gets no record and no report.
        if (!User.GetPermission(Actions.AddArchive, true))
        {
            return;
        }

        try
        {
            // The new row is linked to the customer both by navigation and by key. Its receipt
            // number and entry date come from ArchiveNo and ArchiveRecieveDate.
            DataBase.tbl_Archieves.Add(new tbl_Archieves
            {
                EntranceDate = ArchiveRecieveDate,
                ExitFromArchive = false,
                customers = SelectedCustomer,
                fkCustomerID = SelectedCustomer.customerID,
                ReceiptNo = ArchiveNo
            });

            Waiting = true;
            await DatabaseOperator.SaveDatabase(DataBase);
            // After saving, the report receives the highest archive ID in the table, which is
            // taken to be the row just saved. It is then shown modally as a one-copy address label
            // report.
            var myReport = new Archive();
            ((Telerik.Reporting.Report)myReport).ReportParameters["Id"].Value =
                DataBase.tbl_Archieves.Max(x => x.ID);
            var report = new Report(myReport, true, LabelTypes.Address, 1);
            ((Window)report).ShowDialog();
        }
        catch
        {
            DatabaseOperator.ConnectError();
        }
        finally
        {
            Waiting = false;
        }
    }

    public void ChangeAddress(object obj)
    {

    }
    
    /// <summary>
    /// The receipt number starts at 1000 until the user changes it.
    /// </summary>
    private int _ArchiveNo = 1000;

    public int ArchiveNo
    {
        get => _ArchiveNo;
        set
        {
            if (_ArchiveNo == value)
            {
                return;
            }

            _ArchiveNo = value;
            // A non-positive value is stored first and then rejected with a ValidationException
            // that carries the message for the user. Because of that order, PropertyChanged is
            // raised only for positive values.
            if (value <= 0)
            {
                throw new ValidationException("شماره رسید باید بیش از صفر باشد");
            }

            OnPropertyChanged("ArchiveNo");
        }
    }

    /// <summary>
    /// Defaults to the moment the view model was created, not the moment the receipt is saved.
    /// </summary>
    private System.DateTime _ArchiveRecieveDate = DateTime.Now;

    [Required]
    public System.DateTime ArchiveRecieveDate
    {
        get => _ArchiveRecieveDate;
        set
        {
            if (DateTime.Equals(_ArchiveRecieveDate, value))
            {
                return;
            }

            _ArchiveRecieveDate = value;
            OnPropertyChanged("ArchiveRecieveDate");
        }
    }

    public long SendSMSNumber
    {
        get => _SendSMSNumber;
        set
        {
            if (_SendSMSNumber == value)
            {
                return;
            }

            _SendSMSNumber = value;
            OnPropertyChanged("SendSMSNumber");
        }
    }

    public long SendSMSDept
    {
        get => _SendSMSDept;
        set
        {
            if (_SendSMSDept == value)
            {
                return;
            }

            _SendSMSDept = value;
            OnPropertyChanged("SendSMSDept");
        }
    }

    public long SendSMSFactor
    {
        get => _SendSMSFactor;
        set
        {
            if (_SendSMSFactor == value)
            {
                return;
            }

            _SendSMSFactor = value;
            OnPropertyChanged("SendSMSFactor");
        }
    }

    public long FactorCode
    {
        get => _FactorCode;
        set
        {
            if (_FactorCode == value)
            {
                return;
            }

            _FactorCode = value;
            OnPropertyChanged("FactorCode");
        }
    }

    public bool SendSMSSendAccountNo
    {
        get => _SendSMSSendAccountNo;
        set
        {
            if (_SendSMSSendAccountNo == value)
            {
                return;
            }

            _SendSMSSendAccountNo = value;
            OnPropertyChanged("SendSMSSendAccountNo");
        }
    }

    private bool _SendSMSSendInformal=true;

    /// <summary>
    /// Defaults to true. AddAccSMS passes the negation as isFormal, so the informal bank-account
    /// link is used unless the user clears this.
    /// </summary>
    public bool SendSMSSendInformal
    {
        get => _SendSMSSendInformal;
        set
        {
            if (_SendSMSSendInformal == value)
            {
                return;
            }

            _SendSMSSendInformal = value;
            OnPropertyChanged("SendSMSSendInformal");
        }
    }

    public string SendSMSAccOther
    {
        get => _SendSMSAccOther;
        set
        {
            if (string.Equals(_SendSMSAccOther, value, StringComparison.Ordinal))
            {
                return;
            }

            _SendSMSAccOther = value;
            OnPropertyChanged("SendSMSAccOther");
        }
    }

    /// <summary>
    /// Sends the accounting notice for the selected customer over the channel named by the command
    /// parameter. A FactorCode that points to no uploaded invoice stops the send with an alert. Any
    /// exception, including a null parameter or no selected customer, is shown as an alert.
    /// </summary>
    public async void AddAccSMS(object obj)
    {
        Waiting = true;
        try
        {
            if (FactorCode > 0 && !await Classes.Ftp.FactorIsExists(FactorCode))
            {
                Alert.Show("فاکتوری با این کد بارگذاری نشده است.", "نتیجه ارسال");
                Waiting = false;
                return;
            }

            // Here the tuple is taken apart by position. The third element returned is the payment
            // short URL, and it lands in photoCaption. The fourth is the invoice image URL, and it
            // lands in photoUrl.
            var (smsArgs, telegramText, photoCaption, photoUrl) =
                await MakeAccountingSMS(SendSMSNumber.ToString(), SendSMSFactor, SendSMSDept, SendSMSAccOther,
                    FactorCode, SendSMSSendInformal == false);

            var messageType = SendMessage.GetMessageType(obj.ToString());
            var telegramArgs = new TelegramArgs
            {
                FirstName = SelectedCustomer.CustomerNo.ToString(),
                LastName = SelectedCustomer.CampanyName,
                PhotoURL = photoUrl,
                PhotoCaption = photoCaption
            };

            // For the bot channel, customer number 1 gets an empty text. Every other customer gets
            // the HTML bot message instead of the SMS text, and the photo caption becomes the
            // payment link line.
            if (messageType == MessageTypes.TelegramBot)
            {
                if (SelectedCustomer.CustomerNo == 1)
                {
                    telegramText = string.Empty;
                }
                else
                {
                    // The payment short URL, held in photoCaption, is passed as the payment link.
                    // The invoice image URL is passed as the image link.
                    var (txt, cap) = MakeAccountingBotMessage(SendSMSFactor, SendSMSDept, SendSMSAccOther,
                        photoUrl, photoCaption, SendSMSSendInformal == false);
                    telegramText = txt;
                    telegramArgs.PhotoCaption = cap;
                }
            }

            var (smsResult, tlgResult) =
                await SendMessage.Send(SelectedCustomer.customerID, messageType, SendSMSNumber, smsArgs, telegramText,
                    telegramArgs, true, false);

            switch (messageType)
            {
                case MessageTypes.SMS:
                {
                    if (smsResult.Success)
                    {
                        Alert.Show("با موفقیت ارسال شد", "ارسال پیامک");
                    }
                    else
                    {
                        Alert.Show(smsResult.Message, "ارسال پیامک");
                    }

                    break;
                }
                case MessageTypes.Telegram:
                {
                    if (tlgResult.IsOK)
                    {
                        Alert.Show("با موفقیت ارسال شد", "ارسال به تلگرام");
                    }
                    else
                    {
                        Alert.Show(tlgResult.Error, "ارسال به تلگرام");
                    }

                    break;
                }
                // For WhatsApp the Telegram result's Error text is shown, whether or not the send
                // worked.
                case MessageTypes.Whatsapp:
                {
                    Alert.Show(tlgResult.Error, "ارسال به واتساپ");
                    break;
                }
            }
        }
        catch (Exception ex)
        {
            Alert.Show(ex.Message, "");
        }
        finally
        {
            Waiting = false;
        }
    }

    /// <summary>
    /// Builds both forms of the accounting notice. The plain text holds invoice, debt, invoice
    /// link, payment link, bank account link, the extra note and a dated footer, each section on
    /// its own lines. The SMS template arguments are built alongside that text.
    /// </summary>
    private async Task<(SMSArgs smsArgs, string telegramText, string photoCaption, string photoUrl)>
        MakeAccountingSMS(string smsNumber, long invoice, long dept, string other, long factorCode, bool isFormal)
    {
        var factorShortUrl = string.Empty;
        var factorImageLongUrl = string.Empty;
        var smsBody = string.Empty;

        #region Invoice

        // Each amount section appears only when its value is above zero. The "#,#" format groups
        // thousands, so 5000000 becomes "5,000,000".
        if (invoice > 0)
        {
            smsBody = smsBody + "مبلغ فاکتور شما:" + Environment.NewLine;
            smsBody += $"{invoice:#,#} ریال{Environment.NewLine}";
        }

        #endregion

        #region Dept

        if (dept > 0)
        {
            smsBody = smsBody + "مبلغ بدهی شما:" + Environment.NewLine;
            smsBody += $"{dept:#,#} ریال{Environment.NewLine}";
        }

        #endregion

        #region Factor

        // The invoice code is encrypted before shortening. The short link goes into the text, and
        // the long image URL is returned for use as the Telegram photo.
        if (factorCode > 0)
        {
            smsBody = smsBody + "مشاهده پیش فاکتور/فاکتور:" + Environment.NewLine;
            (factorShortUrl, factorImageLongUrl) =
                await UrlShortener.ShortenFactor(await Encryptor.Encrypt(factorCode.ToString()));
            smsBody = smsBody + factorShortUrl + Environment.NewLine;
        }

        #endregion

        #region Payment

        // The payment link asks for the debt when there is one and for the invoice amount
        // otherwise. For example, debt 0 and invoice 5000000 gives 5000000.
        var amount = dept > 0 ? dept : invoice;
        var paymentShortUrl = await
            UrlShortener.ShortenPaymentLink(SelectedCustomer.Manager, SelectedCustomer.CampanyName, smsNumber, amount,
                SelectedCustomer.Email, SelectedCustomer.customerID, string.Empty, isFormal);
        smsBody = smsBody + "پرداخت وجه در:" + Environment.NewLine + paymentShortUrl + Environment.NewLine;

        #endregion

        #region Accounts

        // The formal flag picks between the official and unofficial bank account pages held in
        // application settings.
        var bankAccountUrl = isFormal
            ? Properties.Settings.Default.OfficialBankAccountUrl
            : Properties.Settings.Default.UnofficialBankAccountUrl;
        smsBody = smsBody + "مشاهده شماره حساب:" + Environment.NewLine + bankAccountUrl + Environment.NewLine;

        #endregion

        #region others

        if (!string.IsNullOrEmpty(other))
        {
            smsBody = smsBody + other + Environment.NewLine;
        }

        #endregion

        #region End

        var endStr = "گروه فناوری نمونه" + Environment.NewLine;
        endStr += DatabaseOperator.Date2Persian(DateTime.Now);

        #endregion

        #region Make SMS Args

        Classes.MessageBodyIds args;
        // The last three template arguments are fixed: the short code of the bank link, the short
        // code of the payment link, and today's Persian date in Persian digits. The amounts are
        // inserted in front of them.
        List<string> smsBodiesList = new()
        {
            SMS.ExtractShortUrl(bankAccountUrl),
            SMS.ExtractShortUrl(paymentShortUrl),
            DatabaseOperator.ConvertNumbersToPersian(DatabaseOperator.Date2Persian(DateTime.Now)),
        };

        // With the "#,#" format, a zero amount formats as an empty string, so a zero debt or
        // invoice becomes an empty argument.
        var deptPersian = DatabaseOperator.ConvertNumbersToPersian(dept.ToString("#,#"));
        var invoicePersian = DatabaseOperator.ConvertNumbersToPersian(invoice.ToString("#,#"));
        var factorPersian = SMS.ExtractShortUrl(factorShortUrl);

        // Inserting at index 0 in reverse order yields invoice, debt, invoice link, then the fixed
        // three. When only a debt is present, it yields debt and then the fixed three. In every
        // other case, including both amounts at zero, it yields invoice, invoice link, then the
        // fixed three.
        if (dept > 0 && invoice > 0)
        {
            args = MessageBodyIds.Invoice_InvoiceAndDept;
            smsBodiesList.Insert(0, factorPersian);
            smsBodiesList.Insert(0, deptPersian);
            smsBodiesList.Insert(0, invoicePersian);
        }
        else if (dept > 0)
        {
            args = MessageBodyIds.Invoice_Dept;
            smsBodiesList.Insert(0, deptPersian);
        }
        else
        {
            args = MessageBodyIds.Invoice_Invoice;
            smsBodiesList.Insert(0, factorPersian);
            smsBodiesList.Insert(0, invoicePersian);
        }

        #endregion

        var smsArgs = new SMSArgs(args, smsBodiesList);
        // The second element is the text plus a blank line and the footer. The third is the
        // payment short URL and the fourth is the invoice image URL.
        return new ValueTuple<SMSArgs, string, string, string>(smsArgs, smsBody + Environment.NewLine + endStr,
            paymentShortUrl, factorImageLongUrl);
    }

    /// <summary>
    /// Builds the HTML version of the accounting notice for the Telegram bot, with emoji-prefixed
    /// lines and anchor tags. The second value returned is the whole payment anchor line rather
    /// than a bare URL.
    /// </summary>
    private (string message, string paymentUrl) MakeAccountingBotMessage(long invoice, long dept, string other,
        string imageLongUrl, string paymentShortUrl, bool isFormal)
    {
        var message = string.Empty;

        if (invoice > 0)
        {
            message += $"💰 مبلغ فاکتور شما: {invoice:#,#} ریال{Environment.NewLine}";
        }

        if (dept > 0)
        {
            message += $"💵 مبلغ بدهی شما: {dept:#,#} ریال{Environment.NewLine}";
        }

        // The invoice link line appears only when an image URL exists, which means only when an
        // invoice code was given.
        if (!string.IsNullOrEmpty(imageLongUrl))
        {
            message += "🔗 <a href=\"" + imageLongUrl + "\">مشاهده پیش فاکتور/فاکتور</a>" +
                       Environment.NewLine;
        }

        var paymentLine = "💸 <a href=\"" + paymentShortUrl + "\">پرداخت وجه</a>" + Environment.NewLine;
        message += paymentLine;

        var bankAccountUrl = isFormal
            ? Properties.Settings.Default.OfficialBankAccountUrl
            : Properties.Settings.Default.UnofficialBankAccountUrl;
        message += "🏦 <a href=\"" + bankAccountUrl + "\">مشاهده شماره حساب</a>" +
                   Environment.NewLine;

        if (!string.IsNullOrEmpty(other))
        {
            message += other + Environment.NewLine;
        }

        return new ValueTuple<string, string>(message, paymentLine);
    }

    public long SendSMSMoney
    {
        get => _SendSMSMoney;
        set
        {
            if (_SendSMSMoney == value)
            {
                return;
            }

            _SendSMSMoney = value;
            OnPropertyChanged("SendSMSMoney");
        }
    }

    public string SendSMSAccountNo
    {
        get => _SendSMSAccountNo;
        set
        {
            if (string.Equals(_SendSMSAccountNo, value, StringComparison.Ordinal))
            {
                return;
            }

            _SendSMSAccountNo = value;
            OnPropertyChanged("SendSMSAccountNo");
        }
    }

    private string _SendSMSAccountOwner = string.Empty;

    public string SendSMSAccountOwner
    {
        get => _SendSMSAccountOwner;
        set
        {
            if (string.Equals(_SendSMSAccountOwner, value, StringComparison.Ordinal))
            {
                return;
            }

            _SendSMSAccountOwner = value;
            OnPropertyChanged("SendSMSAccountOwner");
        }
    }

    public string SendSMSDepositOther
    {
        get => _SendSMSDepositOther;
        set
        {
            if (string.Equals(_SendSMSDepositOther, value, StringComparison.Ordinal))
            {
                return;
            }

            _SendSMSDepositOther = value;
            OnPropertyChanged("SendSMSDepositOther");
        }
    }

    /// <summary>
    /// Returns true when there is no invoice code, or when the code's file exists on the FTP
    /// server. For a missing file it shows an alert and returns false.
    /// </summary>
    private async Task<bool> DepositeImageFileCheck()
    {
        if (FactorCode > 0)
        {
            if (await Classes.Ftp.FactorIsExists(FactorCode))
            {
                return true;
            }

            Alert.Show("تصویر رسید بارگذاری نشده است");
            return false;
        }
        else
        {
            return true;
        }
    }

    public async void SendWarranySMS(object obj)
    {
        Waiting = true;
        try
        {
        }
        finally
        {
            Waiting = false;
        }
    }

    /// <summary>
    /// Fills a deposit template and sends it over the given channel. A zero amount or a phone
    /// number below 99999 stops the send with an alert.
    /// </summary>
    private async Task DepositeSendMessage(string message, string type)
    {
        if (SendSMSMoney == 0)
        {
            Alert.Show("مقدار واریزی برابر صفر است");
            return;
        }

        if (SendSMSNumber < 99999)
        {
            Alert.Show("شماره همراه اشتباه است");
            return;
        }

        var factorShortUrl = string.Empty;
        var factorImageLongUrl = string.Empty;

        // The remaining placeholders filled here are the amount with thousands separators, the
        // extra note, the remittance type's text and today's Persian date.
        message = message.Replace("{money}", SendSMSMoney.ToString("N0"));
        message = message.Replace("{other}", SendSMSDepositOther);
        message = message.Replace("{type}", (string)RemittanceType);
        message = message.Replace("{date}", DatabaseOperator.Date2Persian(DateTime.Now));
        var messageType = SendMessage.GetMessageType(type);

        // The {code} placeholder becomes an HTML receipt link for the bot, a plain short link for
        // other channels, or nothing when there is no invoice code.
        if (FactorCode > 0)
        {
            (factorShortUrl, factorImageLongUrl) =
                await UrlShortener.ShortenFactor(await Encryptor.Encrypt(FactorCode.ToString()));
            if (messageType == MessageTypes.TelegramBot)
            {
                message = message.Replace("{code}",
                    "<a href=\"" + factorImageLongUrl + "\">🔗 مشاهده رسید</a>" + Environment.NewLine);
            }
            else
            {
                message = message.Replace("{code}", "مشاهده رسید در :\n" + factorShortUrl + "\n");
            }
        }
        else
        {
            message = message.Replace("{code}", string.Empty);
        }

        var telegramArgs = new TelegramArgs
        {
            FirstName = SelectedCustomer.CustomerNo.ToString(),
            LastName = SelectedCustomer.CampanyName
        };

        // The bot always receives a photo URL and caption. Both are built from an empty URL when
        // there is no invoice code.
        if (messageType == MessageTypes.TelegramBot)
        {
            telegramArgs.PhotoCaption = "<a href=\"" + factorImageLongUrl + "\">🔗 مشاهده رسید</a>";
            telegramArgs.PhotoURL = factorImageLongUrl;
        }

        // These are the SMS template arguments in order: display name, amount in Persian digits,
        // remittance type text, short code of the receipt link, and today's Persian date.
        var smsBodies = new List<string>
        {
            string.IsNullOrEmpty(CustomerNameEqual) ? SelectedCustomer.CampanyName : CustomerNameEqual,
            DatabaseOperator.ConvertNumbersToPersian(SendSMSMoney.ToString("N0")),
            (string)RemittanceType,
            SMS.ExtractShortUrl(factorShortUrl),
            DatabaseOperator.ConvertNumbersToPersian(DatabaseOperator.Date2Persian(DateTime.Now))
        };

        var (smsResult, tlgResult) =
            await SendMessage.Send(SelectedCustomer.customerID, messageType, SendSMSNumber,
                new SMSArgs(MessageBodyIds.Remittance, smsBodies),
                message, telegramArgs, true, false);

        switch (messageType)
        {
            case MessageTypes.SMS:
            {
                if (smsResult.Success)
                {
                    Alert.Show("با موفقیت ارسال شد", "ارسال پیامک");
                }
                else
                {
                    Alert.Show(smsResult.Message, "ارسال پیامک");
                }

                break;
            }
            case MessageTypes.Telegram:
            {
                if (tlgResult.IsOK)
                {
                    Alert.Show("با موفقیت ارسال شد", "ارسال به تلگرام");
                }
                else
                {
                    Alert.Show(tlgResult.Error, "ارسال به تلگرام");
                }

                break;
            }
            case MessageTypes.Whatsapp:
            {
                Alert.Show(tlgResult.Error, "ارسال به واتساپ");
                break;
            }
        }
    }

    /// <summary>
    /// Sends a manual deposit notice. It chooses a settings template by remittance type and fills
    /// in the account number, owner and type before handing the text to DepositeSendMessage.
    /// </summary>
    public async void AddAccDeposite(object obj)
    {
        Waiting = true;
        try
        {
            // An exception from the FTP lookup is shown as an alert, like the send's own.
            if (!await DepositeImageFileCheck())
            {
                return;
            }

            var message = string.Empty;
            // These branches rely on TRemittanceType's conversion to its enum. The enum's default
            // value selects the bank template, Sahab selects its own template, and every other
            // type shares the Paya template.
            if ((RemittanceTypeEnum)RemittanceType == default(RemittanceTypeEnum))
            {
                message = Properties.Settings.Default.BankDeposit;
            }
            else if ((RemittanceTypeEnum)RemittanceType == RemittanceTypeEnum.Sahab)
            {
                message = Properties.Settings.Default.SahabDeposit;
            }
            else
            {
                message = Properties.Settings.Default.PayaDeposit;
            }

            message = message.Replace("{acc}", SendSMSAccountNo);
            message = message.Replace("{name}", SendSMSAccountOwner);
            message = message.Replace("{type}", (string)RemittanceType);
            await DepositeSendMessage(message, obj.ToString());
        }
        catch (Exception ex)
        {
            Alert.Show(ex.Message, "");
        }
        finally
        {
            Waiting = false;
        }
    }

    /// <summary>
    /// Sends the automatic deposit notice. The {text} placeholder of the AutoDeposit template is
    /// filled with the selected account's text, so an account must be selected or the resulting
    /// exception is shown as an alert.
    /// </summary>
    public async void AddAccDepositeAuto(object obj)
    {
        Waiting = true;
        try
        {
            if (!await DepositeImageFileCheck())
            {
                return;
            }

            var message = Properties.Settings.Default.AutoDeposit;
            message = message.Replace("{text}", SelectedAccountNumber.Text);
            await DepositeSendMessage(message, obj.ToString());
        }
        catch (Exception ex)
        {
            Alert.Show(ex.Message, "");
        }
        finally
        {
            Waiting = false;
        }
    }

    #endregion Methods

    #region Validations

    /// <summary>
    /// Only the account owner and account number fields are validated, and both are required. Any
    /// other column reports no error.
    /// </summary>
    public string this[string columnName]
    {
        get
        {
            if (columnName == "SendSMSAccountOwner")
            {
                if (string.IsNullOrEmpty(SendSMSAccountOwner)) return "الزامی می باشد";
                return null;
            }

            if (columnName == "SendSMSAccountNo")
            {
                if (string.IsNullOrEmpty(SendSMSAccountNo)) return "الزامی می باشد";
                return null;
            }

            return null;
        }
    }

    public string Error => null;

    #endregion
}
