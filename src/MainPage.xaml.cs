/*
 * Shows salary figures for the branch picked in a combo box as a line chart with an average label.
 * StartUp sets the initial visibility of the labels and selector and hides the chart. A selection
 * change calls LoadChart, which gets a ProfessionItem from MyDataContext.getData by the selected
 * index, styles a LineSeries and binds it to the item's DataPoints through the chart's
 * DataContext. Any exception leads to ShowError, which hides the chart and selector and shows a
 * retry button that runs StartUp again. HideShowChart switches the chart and average labels
 * together, and lblInfo the other way.
 */
using System;
using System.Windows.Controls;
using System.Windows.Controls.DataVisualization.Charting;
using System.Windows.Controls.DataVisualization;
using System.Windows;

namespace Salary
{
    public partial class MainPage : UserControl
    {
        public MainPage()
        {
            InitializeComponent();
            // Runs after InitializeComponent because the named controls it touches exist only once
            // the XAML is loaded.
            StartUp();
        }

        #region Graph specific

        private void StartUp()
        {
            try
            {
                // initialize visibility states
                lblInfo.Visibility = System.Windows.Visibility.Visible;
                lblError.Visibility = System.Windows.Visibility.Collapsed;
                btnTryAgain.Visibility = System.Windows.Visibility.Collapsed;
                lblBranch.Visibility = System.Windows.Visibility.Visible;
                cmbBranches.Visibility = System.Windows.Visibility.Visible;

                // chart
                chart1.Series.Clear(); // existing cache
                // Besides hiding the chart and both average labels, this sets lblInfo visible
                // again.
                HideShowChart(false); // hide chart and avg

            }
            catch (Exception)
            {
                ShowError();
            }
        }

        /// <summary>
        /// Has no try/catch of its own, so an exception here goes to the caller's handler.
        /// </summary>
        private void ShowError()
        {
            // chart
            HideShowChart(false);

            // show error message to user
            lblInfo.Visibility = System.Windows.Visibility.Collapsed;
            lblError.Visibility = System.Windows.Visibility.Visible;
            btnTryAgain.Visibility = System.Windows.Visibility.Visible;
            lblBranch.Visibility = System.Windows.Visibility.Collapsed;
            cmbBranches.Visibility = System.Windows.Visibility.Collapsed;

        }

        private void LoadChart()
        {
            try
            {
                // SelectionChanged calls this only when an item was added, so the index is
                // normally 0 or more.
                ProfessionItem item = MyDataContext.getData(cmbBranches.SelectedIndex);

                // On a null or empty item the old series is left in place but hidden.
                if (item != null && item.DataPoints.Count > 0)
                {
                    HideShowChart(true); // show chart and avg
                }
                else
                {
                    HideShowChart(false);
                    return;
                }

                // chart title and avg
                chart1.Title = "Branch: " + item.Name;
                // The custom format groups digits with a literal space, e.g. 2332 becomes "2 332
                // GBP ".
                lblAVG.Content = item.AVG.ToString("# ###") + " GBP ";

                // line series
                LineSeries serieLine = new LineSeries();
                // A Binding with no path binds ItemsSource to the inherited DataContext itself,
                // which is set to item.DataPoints below.
                serieLine.SetBinding(DataPointSeries.ItemsSourceProperty, new System.Windows.Data.Binding());

                // Each point's Value gives its height and its Name gives its category on the
                // horizontal axis.
                serieLine.DependentValueBinding = new System.Windows.Data.Binding("Value");
                serieLine.IndependentValueBinding = new System.Windows.Data.Binding("Name");

                // legend config
                Style styleLegend = new Style(typeof(System.Windows.Controls.DataVisualization.Legend));
                styleLegend.Setters.Add(new Setter(Control.VisibilityProperty, Visibility.Collapsed)); // hide
                styleLegend.Setters.Add(new Setter(Control.WidthProperty, 0.0)); // force bad position = it won't show
                styleLegend.Setters.Add(new Setter(Control.HeightProperty, 0.0)); // force bad position = it won't show

                chart1.LegendStyle = styleLegend;

                // title config
                Style styleTitle = new Style(typeof(System.Windows.Controls.DataVisualization.Title));
                styleTitle.Setters.Add(new Setter(Control.ForegroundProperty, new System.Windows.Media.BrushConverter().ConvertFromString("#0004BD"))); // color
                styleTitle.Setters.Add(new Setter(Control.FontSizeProperty, 12.0));
                styleTitle.Setters.Add(new Setter(Control.FontWeightProperty, FontWeights.Bold));
                styleTitle.Setters.Add(new Setter(Control.HorizontalAlignmentProperty, HorizontalAlignment.Left));

                chart1.TitleStyle = styleTitle;

                // point config
                Style stylePoint = new Style(typeof(DataPoint));
                stylePoint.Setters.Add(new Setter(Control.VisibilityProperty, Visibility.Visible));
                stylePoint.Setters.Add(new Setter(Control.WidthProperty, 10.0));
                stylePoint.Setters.Add(new Setter(Control.HeightProperty, 10.0));
                // Formats the point's value the same way as the average, e.g. 1789 shows as "1 789
                // GBP".
                stylePoint.Setters.Add(new Setter(DataPoint.DependentValueStringFormatProperty, "{0:# ###} GBP"));

                serieLine.DataPointStyle = stylePoint;

                chart1.Series.Clear(); // drop the previous branch's series
                chart1.Series.Add(serieLine); // add series
                // The DataContext is set after the series is added, and the series' path-less
                // ItemsSource binding picks it up.
                chart1.DataContext = item.DataPoints; // data context for binding

            }
            catch (Exception)
            {
                ShowError();
            }
        }

        private void cmbBranches_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // AddedItems is empty when the selection is only cleared, and then the chart is
                // left as it is.
                if (e.AddedItems != null && e.AddedItems.Count > 0)
                {
                    // Hides first, so if LoadChart returns early or fails the chart stays hidden.
                    HideShowChart(false);
                    LoadChart();
                }
            }
            catch (Exception)
            {
                ShowError();
            }
        }

        private void HideShowChart(Boolean show)
        {
            // chart and avg
            var visChart = show == true ? Visibility.Visible : Visibility.Collapsed;
            chart1.Visibility = visChart;
            lblAVG.Visibility = visChart;
            lblAVGlbl.Visibility = visChart;
            lblInfo.Visibility = show == true ? Visibility.Collapsed : Visibility.Visible;

        }

        /// <summary>
        /// Only restores the starting visibility; the chart loads again only on a later selection
        /// change.
        /// </summary>
        private void btnTryAgain_Click(object sender, RoutedEventArgs e)
        {
            StartUp();
        }


        #endregion


    }
}
