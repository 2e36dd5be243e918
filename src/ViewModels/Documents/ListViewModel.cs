/*
 * Supplies a document-list grid for the current company. FillData opens a new context, loads the
 * document types ordered by count, and sets Documents to a company- and confidentiality-filtered
 * query that the grid runs itself. It keeps the grid's search text across the reload and reports
 * success as a bool. FTPPath gives the company's folder under the configured FTP documents path.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using Salary.Classes;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;

namespace Salary.ViewModels.Documents
{
    class ListViewModel : INotifyPropertyChanged
    {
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
        /// <summary>
        /// Holds an unexecuted no-tracking query; it runs against DataBase whenever the bound grid
        /// enumerates it, so that context has to stay alive while the query is in use.
        /// </summary>
        public IQueryable<DocumentsView> Documents
        {
            get { return _Documents; }
            set
            {
                if (object.Equals(_Documents, value))
                {
                    return;
                }
                else
                {
                    _Documents = value;
                    OnPropertyChanged(nameof(Documents));
                }
            }
        }
        public double Progress
        {
            get { return _Progress; }
            set
            {
                if (_Progress == value)
                {
                    return;
                }
                else
                {
                    _Progress = value;
                    OnPropertyChanged(nameof(Progress));
                }
            }
        }
        public DatabaseEntities DataBase
        {
            get { return _DataBase; }
            set
            {
                if (object.Equals(_DataBase, value))
                {
                    return;
                }
                else
                {
                    _DataBase = value;
                    OnPropertyChanged(nameof(DataBase));
                }
            }
        }
        public List<vDocumentType> DocumentsTypes
        {
            get { return _DocumentsTypes; }
            set
            {
                if (object.Equals(_DocumentsTypes, value))
                {
                    return;
                }
                else
                {
                    _DocumentsTypes = value;
                    OnPropertyChanged(nameof(DocumentsTypes));
                }
            }
        }

        public string FTPPath
        {
            // Appends the company id as a folder: a configured path P and company 7 give P/7.
            get { return $"{Properties.Settings.Default.FTPDocumentsPath}/{User.CompanyId}"; }
        }
        public async Task<bool> FillData(Telerik.Windows.Controls.RadGridView grid)
        {
            Waiting = true;
            try
            {
                // The search text is read before the source is replaced so it can be reapplied
                // afterwards; if reading it throws, the search stays empty.
                string txt = string.Empty;
                try
                {

                    txt = grid.GetSearchBoxText();
                }
                catch
                {
                }
                DataBase = new DatabaseEntities();

                // Documents whose confidentiality level is above this value are excluded, e.g.
                // with 2, levels up to 2 are listed and 3 is not.
                int confLevel = User.GetDocumentPermissionLevel();
                // Types are materialised in full, largest Count first.
                var documentsTypes = await DataBase.vDocumentType.Where(x => x.CompanyId == User.CompanyId).OrderByDescending(x => x.Count).ToListAsync();
                DocumentsTypes = documentsTypes;
                Documents = DataBase.DocumentsView.Where(x => x.CompanyId == User.CompanyId && x.CofidentailityLevelId <= confLevel).AsNoTracking();
                // Reapplies the saved search to the grid after its source has changed.
                grid.SearchWithSearchBox(txt);
                Waiting = false;
                return true;
            }
            catch
            {
                // On any failure the busy flag is cleared here rather than in a finally block, and
                // false tells the caller the load did not complete.
                DatabaseOperator.ConnectError();
                Waiting = false;
                return false;
            }
        }
        private bool _Waiting = false;
        private IQueryable<DocumentsView> _Documents;
        private double _Progress;
        private DatabaseEntities _DataBase;
        private List<vDocumentType> _DocumentsTypes;


        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
