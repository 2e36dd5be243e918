/*
 * Lets the user pick one of their saved variables from a grid and hands its Value back to the
 * caller through DialogResult and the Value property. The grid shows the Local collection of the
 * UserVariables set, so rows added, edited or removed through the AddDefine dialog appear in the
 * grid at once. Each of these changes is written by DatabaseOperator.SaveDatabase. Copy puts a
 * row's value on the clipboard and leaves the window open.
 */
using System;
using System.Collections.Generic;
using DevExpress.Xpf.Core;
using Salary.Models;
using System.Windows.Forms;
using System.Windows;
using Salary.Classes;
using Newtonsoft.Json.Linq;
using FirstFloor.ModernUI.Windows.Controls;
using Window = System.Windows.Window;

namespace Salary.Pages.Letters
{
    public partial class Defines : ThemedWindow
    {
        private DatabaseEntities db = User.UserDatabase;
        public Defines()
        {
            InitializeComponent();
            // Local holds only entities the context already tracks and no query runs here, so rows
            // appear only if they were loaded before this window opened.
            grid.ItemsSource = db.UserVariables.Local;
            grid.Loaded += Grid_Loaded;
        }

        private void Grid_Loaded(object sender, RoutedEventArgs e)
        {
            DatabaseOperator.FocusSearchPanel(grid);
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        public string Value { get; private set; }

        private void BtnOK_Click(object sender, RoutedEventArgs e)
        {
            // If no row is selected, OK does nothing and the window stays open; a double click on
            // the grid takes this same path.
            if (grid.SelectedItem != null)
            {
                DialogResult = true;
                Value = (grid.SelectedItem as UserVariables).Value;
                Close();
            }
        }

        private async void BtnEditTag_Click(object sender, RoutedEventArgs e)
        {
            var _click = (sender as System.Windows.Controls.Button);
            var _tag = _click.CommandParameter as UserVariables;

            // The dialog gets a new Define holding copies of Title and Value, so the row is left
            // unchanged on cancel and updated only when the dialog succeeds.
            var win = new AddDefine(new Define { Title = _tag.Title, Value = _tag.Value });

            if (win.ShowDialog() == true)
            {
                if (win.IsDeleted)
                {
                    db.UserVariables.Remove(_tag);
                }
                else
                {
                    _tag.Title = win._Define.Title;
                    _tag.Value = win._Define.Value;
                }
                                            
                await DatabaseOperator.SaveDatabase(db);
            }
        }

        private async void BtnAdd_Click(object sender, RoutedEventArgs e)
        {
            var win = new AddDefine(null);

            if (win.ShowDialog() == true)
            {
                // UserId ties the new row to the logged-in user.
                db.UserVariables.Add(new UserVariables { UserId = User.CurrentUser.pkId, Title = win._Define.Title, Value = win._Define.Value });
                                            
                await DatabaseOperator.SaveDatabase(db);
            }
        }

        private void BtnCopy_Click(object sender, RoutedEventArgs e)
        {
            var _click = (sender as System.Windows.Controls.Button);
            var _tag = _click.CommandParameter as UserVariables;

            System.Windows.Clipboard.SetText(_tag.Value);
        }

        private void grid_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            BtnOK_Click(sender, e);
        }
    }
}
