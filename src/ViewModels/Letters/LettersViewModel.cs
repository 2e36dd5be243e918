/*
 * Builds the letter grid's query and the tag list for the current company. FillData saves the
 * grid's search text and creates a fresh context. It filters Letters_View by company and by a
 * confidentiality level no higher than the user's letter permission. In the signature folder it
 * also keeps only unsigned letters whose signer belongs to the current user. Letters remains an
 * unexecuted no-tracking query that the grid enumerates, while tags load at once, ordered by
 * count. These properties raise no change events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Telerik.Windows.Controls;
using Salary.Classes;
using Salary.Models;

namespace Salary.ViewModels.Letters
{
    internal class LettersViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        #region Properties
        public LettersDatabaseEntities DataBase { get; set; }
        public bool Waiting { get; set; }

        public IQueryable<Letters_View> Letters { get; set; }

        public List<TagEnable> Tags { get; set; }
        public bool IsSignatureFolder { get; set; }

        #endregion Properties

        public async Task<bool> FillData(RadGridView grid)
        {
            Waiting = true;

            try
            {
                // The search text is read before reloading and reapplied afterwards so the grid
                // keeps its filter; if reading it fails, the text stays empty.
                string txt = String.Empty;
                try
                {
                    txt = grid.GetSearchBoxText();
                }
                catch { }
                DataBase = new LettersDatabaseEntities();
                int confLevel = Salary.Classes.User.GetLetterPermissionLevel();
                // For example, a permission level of 2 keeps letters with confidentiality levels
                // 0, 1 and 2.
                var letters = DataBase.Letters_View.Where(x => x.Company == Salary.Classes.User.CompanyId && x.fkCofidentailityLevelId <= confLevel);
                if (IsSignatureFolder)
                {
                    var userId = Salary.Classes.User.CurrentUser.pkId;
                    // The signer ids are loaded into an array first, so Contains below becomes an
                    // IN list in SQL.
                    var signers = await DataBase.Signers.Where(x => x.UserId == userId).Select(x => x.SignerId).ToArrayAsync();
                    letters = letters.Where(x=>signers.Contains(x.SignerId) && x.IsSigned==false);
                }
                // Every tag starts with IsEnabled false, so no tag filter is active after a
                // reload.
                var tags = await DataBase.vLetterTagsCount.Where(x=>x.CompanyId==Salary.Classes.User.CompanyId).AsNoTracking().OrderByDescending(x=>x.Count).Select(x=>new TagEnable() {CompanyId = x.CompanyId,Count = x.Count,IsEnabled = false,Name = x.Name,TagId = x.TagId}).ToListAsync();
                Tags = tags;
                // Nothing runs against the database here; the query executes when the grid binds
                // to Letters.
                this.Letters = letters.AsNoTracking();
                grid.SearchWithSearchBox(txt);
                Waiting = false;
                return true;
            }
            catch
            {
                DatabaseOperator.ConnectError();
                Waiting = false;
                return false;
            }
        }
    }

    /// <summary>
    /// A tag-count row with an added IsEnabled flag for toggling that tag in the view.
    /// </summary>
    class TagEnable : vLetterTagsCount, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public bool IsEnabled { get; set; }
    }

    public class MyLogger
    {

        #region Public Methods

        public static void Log(string str)
        {
            System.IO.File.AppendAllText(@"d:\1.txt", str);
        }

        #endregion Public Methods
    }
}
