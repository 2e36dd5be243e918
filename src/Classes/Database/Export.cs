/*
 * Asks the user for an Excel or PDF destination and then writes the grid there on a background
 * task. Grid access and alerts are marshalled to the UI dispatcher. The grid's export-styling
 * handler is attached only for the duration of one export. The waiting callbacks bracket the whole
 * operation.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

namespace Salary.Classes.Database
{
	public static class Export
	{
		public static async Task Do(Dispatcher dispatcher, RadGridView grid, ContentControl owner, Action startWaiting, Action stopWating)
		{
			Microsoft.Win32.SaveFileDialog dialog = new()
			{
				DefaultExt = ".xlsx",
				Filter = $"{$"{"Excel"} files (*.{"xlsx"})|*.{"xlsx"}"}|{$"{"Portable Document Format"} files (*.{"pdf"})|*.{"pdf"}"}",
				FilterIndex = 1
			};
			if (dialog.ShowDialog() == true)
			{
				// Attached before the export and detached after it, so the styling hook applies
				// only to this export.
				grid.ElementExportingToDocument += Grid_ElementExportingToDocument;
				startWaiting();
				// Awaited off the UI thread, so the UI stays responsive while the stream is
				// written.
				await Task.Run(() =>
				{
					try
					{
						if (Path.GetExtension(dialog.FileName) == ".xlsx")
						{
							using var stream = dialog.OpenFile();
							Aggregates.Export.GridToExcel(dispatcher, grid, stream);
						}
						else if (Path.GetExtension(dialog.FileName) == ".pdf")
						{
							using var stream = dialog.OpenFile();
							// The stream is opened on the worker thread and disposed after Invoke
							// returns.
							dispatcher.Invoke(() => grid.ExportToPdf(stream));
						}

						dispatcher.Invoke(() => Alert.Show("با موفقیت انجام شد", "Export Data", owner));
					}
					catch (Exception ex)
					{
						// Errors from either branch are caught here, so stopWating and the
						// unsubscription below still run.
						dispatcher.Invoke(() => Alert.Show(ex.Message, "Export Data", owner));
					}
				});
				stopWating();
				grid.ElementExportingToDocument -= Grid_ElementExportingToDocument;
			}
		}

		private static void Grid_ElementExportingToDocument(object sender, GridViewElementExportingToDocumentEventArgs e)
		{
			Aggregates.Export.Grid_ElementExportingToDocument(sender, e);
		}
	}
}
