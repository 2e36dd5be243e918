/*
 * Print-preview window for Telerik reports, built either from a ready report document or from one
 * report type run once per parameter set and gathered in a ReportBook. Every constructor calls
 * Init first, which loads the XAML, binds PrintCommand through DataContext and hooks PrintBegin.
 * When the window is opened for labels, PrintBegin chooses the printer, the paper and the copy
 * count. It takes the first installed printer whose name contains "Godex", or else asks the user.
 * It then uses the printer's own paper named after the label type, or failing that, the size from
 * Papers.
 */
using FirstFloor.ModernUI.Windows.Controls;
using Telerik.ReportViewer.Wpf;
using Telerik.Reporting;
using Telerik.Reporting.Processing;
using Telerik.Windows.Controls;
using System;
using System.Windows;
using System.Windows.Input;


using System.Collections.Generic;
using System.Drawing.Printing;
using System.Windows.Controls;
using Salary.Classes;

namespace Salary.Pages.Database
{
    /// <summary>
    /// Interaction logic for Report.xaml
    /// </summary>
    public partial class Report : ModernWindow
    {

        public Report(IReportDocument reportDocument, bool IsLabel = false, LabelTypes type = LabelTypes.Address, int noCopies = 1)
        {
            Init(IsLabel, type);
            InstanceReportSource instanceReportSource = new InstanceReportSource();
            instanceReportSource.ReportDocument = reportDocument;
            ReportViewer1.ReportSource = instanceReportSource;
            // The copy count is stored for PrintBegin; only this constructor sets it, so the other
            // constructors print with the default of 1.
            _noCopeis = noCopies;
        }

        public Report(string dummy, Type reportType, string paramerterName, List<Object> parameters, bool IsLabel = false, LabelTypes type = LabelTypes.Address)
        {
            Papers = new Dictionary<LabelTypes, PaperSize>
            {
                {LabelTypes.Address, new PaperSize(LabelTypes.Address.ToString(),100,150) },
                {LabelTypes.Serials, new PaperSize(LabelTypes.Serials.ToString(),75,45) },
                {LabelTypes.Ink, new PaperSize(LabelTypes.Ink.ToString(),108,20) },
                {LabelTypes.InkCat, new PaperSize(LabelTypes.InkCat.ToString(),95,10) }
            };
            Init(IsLabel, type);
            ReportBook mainReportBook = new ReportBook();
            // Builds one report per value: three values give a book of three runs of reportType,
            // each with paramerterName bound to its own value.
            for (int i = 0; i < parameters.Count; i++)
            {
                TypeReportSource typeReportSource = new TypeReportSource();
                typeReportSource.TypeName = reportType.AssemblyQualifiedName;
                typeReportSource.Parameters.Add(paramerterName, parameters[i]);
                mainReportBook.ReportSources.Add(typeReportSource);


            }
            ReportViewer1.ReportSource = mainReportBook;
        }

        public Report(Type reportType, string[] paramertersName, List<List<Object>> parameters, bool IsLabel = false, LabelTypes type = LabelTypes.Address)
        {
            Papers = new Dictionary<LabelTypes, PaperSize>
            {
                {LabelTypes.Address, new PaperSize(LabelTypes.Address.ToString(),100,150) },
                {LabelTypes.Serials, new PaperSize(LabelTypes.Serials.ToString(),75,45) },
                {LabelTypes.Ink, new PaperSize(LabelTypes.Ink.ToString(),108,20) },
                {LabelTypes.InkCat, new PaperSize(LabelTypes.InkCat.ToString(),95,10) }
            };
            Init(IsLabel, type);
            ReportBook mainReportBook = new ReportBook();
            for (int i = 0; i < parameters.Count; i++)
            {
                TypeReportSource typeReportSource = new TypeReportSource();
                typeReportSource.TypeName = reportType.AssemblyQualifiedName;
                for (int j = 0; j < paramertersName.Length; j++)
                {
                    // Names and values pair by position, so each inner list needs at least as many
                    // items as paramertersName or indexing throws; any extra items are ignored.
                    typeReportSource.Parameters.Add(paramertersName[j], parameters[i][j]);

                }
                mainReportBook.ReportSources.Add(typeReportSource);
            }
            ReportViewer1.ReportSource = new InstanceReportSource { ReportDocument = mainReportBook };

        }

        void Init(bool IsLabel, LabelTypes type)
        {
            // InitializeComponent runs here, so every constructor must call Init before touching
            // ReportViewer1.
            InitializeComponent();
            DataContext = this;
            PrintCommand = new DelegateCommand(Print);
            // The owner becomes the application's first open window.
            Owner = Application.Current.Windows[0];
            _IsLabel = IsLabel;
            _type = type;
            ReportProcessor reportProcessor = new ReportProcessor();
            ReportViewer1.PrintBegin += ReportViewer1_PrintBegin;
            ReportViewer1.ViewMode = ViewMode.PrintPreview;
        }

        bool _IsLabel = false;

        LabelTypes _type;
        int _noCopeis = 1;
        public ICommand PrintCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Fallback label sizes for when the printer has no paper of that name. PaperSize takes
        /// hundredths of an inch, so Address at 100 by 150 is 1 by 1.5 inches. The two
        /// parameter-set constructors assign this same table again.
        /// </summary>
        private readonly Dictionary<LabelTypes, PaperSize> Papers = new Dictionary<LabelTypes, PaperSize>
            {

                {LabelTypes.Address, new PaperSize(LabelTypes.Address.ToString(),100,150) },
                {LabelTypes.Serials, new PaperSize(LabelTypes.Serials.ToString(),75,45) },
                {LabelTypes.Ink, new PaperSize(LabelTypes.Ink.ToString(),108,20) },
                {LabelTypes.InkCat, new PaperSize(LabelTypes.InkCat.ToString(),95,10) }
            };
        private void Print(object obj)
        {
            ReportViewer1.PrintReport();
        }

        /// <summary>
        /// Runs as printing starts; for non-label reports it leaves args untouched, so the viewer's
        /// own printer settings apply.
        /// </summary>
        private void ReportViewer1_PrintBegin(object sender, Telerik.ReportViewer.Common.PrintBeginEventArgs args)
        {
            try
            {

                if (_IsLabel)
                {

                    string printerName = string.Empty;
                    foreach (var printer in PrinterSettings.InstalledPrinters)
                    {
                        // Contains is case-sensitive, and the loop stops at the first match in
                        // installed-printer order.
                        if (printer.ToString().Contains("Godex"))
                        {
                            printerName = printer.ToString();
                            break;
                        };
                    }
                    if (string.IsNullOrEmpty(printerName))
                    {
                        // When no printer matches, the user may pick one in the WPF print dialog;
                        // cancelling leaves printerName empty.
                        System.Windows.Controls.PrintDialog dlg = new PrintDialog();
                        if (dlg.ShowDialog() == true)
                            printerName = dlg.PrintQueue.FullName;
                    }
                    if (!string.IsNullOrEmpty(printerName))
                    {
                        PrinterSettings printerSettings = new PrinterSettings();

                        printerSettings.PrinterName = printerName;
                        PaperSize paperSize = new PaperSize();
                        // Looks for a paper the driver defines under the label type's name, such
                        // as a form called "Serials".
                        foreach (PaperSize size in printerSettings.PaperSizes)
                        {
                            if (size.PaperName == _type.ToString())
                            {
                                paperSize = size;
                                break;
                            }
                        }
                        // A PaperSize made by the parameterless constructor has Width 0, so zero
                        // here means no driver paper matched and the fixed size from Papers is
                        // used.
                        if (paperSize.Width == 0)
                            paperSize = Papers[_type];
                        printerSettings.DefaultPageSettings.PaperSize = paperSize;
                        // The cast is needed because PrinterSettings.Copies is a short.
                        printerSettings.Copies = (short)_noCopeis;
                        args.PrinterSettings = printerSettings;
                    }
                    else
                    {
                        // Reached only when no Godex printer exists and the print dialog was
                        // cancelled.
                        Alert.Show("Godex printer not found", "Print", this);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while choosing the printer or paper is shown as a message instead of
                // escaping the event handler.
                Alert.Show(ex.Message, "Print", this);
            }
        }
    }
}
