/*
 * A window that shows a stored OpenXml document in a rich edit control, optionally with a
 * background image applied as a watermark. The document loads when the control's Loaded event
 * fires. After that, the window is exposed through the static Instance until it starts closing.
 */
using Salary.Classes;
using System;
using System.Data.Entity;
using System.Windows;

namespace Salary.Pages.Letters
{
    public partial class RichTextBoxTemplate
    {
        public const string CurrentHeader = "نامه";
        /// <summary>
        /// Only one window is tracked: a second loaded window replaces the first, and closing
        /// either one clears it.
        /// </summary>
        public static RichTextBoxTemplate Instance { get; set; }

        public event Action<RichTextBoxTemplate> CompletelyLoaded;

        public byte[] CurrentFile { get; set; }

        public bool ShowBackground { get; set; }

        public RichTextBoxTemplate(byte[] file, bool showBackground)
        {
            CurrentFile = file;
            InitializeComponent();

            Title = CurrentHeader;
            ShowBackground = showBackground;
            this.Closing += RichTextBoxTemplate_Closing;
        }

        private void RichTextBoxTemplate_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Instance = null;
        }

        public void LoadDocument()
        {
            richControl.LoadDocument(this.CurrentFile, DevExpress.XtraRichEdit.DocumentFormat.OpenXml);

            var watermarkOption = new DevExpress.XtraRichEdit.API.Native.ImageWatermarkOptions() { Washout = false };

            if (ShowBackground)
            {
                // CompanyId 1 gets one image, and any other value gets the other.
                richControl.Document.WatermarkManager.SetImage(User.CompanyId == 1 ?
                    global::Salary.Properties.Resources.A4_Omega_Image : global::Salary.Properties.Resources.A4_Valrolor_Image
                    , watermarkOption);
            }

            // Subscribers run before Instance is set, so inside a handler Instance still holds the
            // previous window or null.
            CompletelyLoaded?.Invoke(this);
            Instance = this;
        }

        private void RichEditControl_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            LoadDocument();
        }
    }
}
