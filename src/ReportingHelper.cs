/*
 * Static helpers for report pages. They fill list controls with year and month numbers, highlight
 * the month link button that matches a chosen month, and render a monthly per-person calendar into
 * an HtmlTable. CountWeekAndDay reads two tables joined by a name column. dtSum gives one row per
 * person with a count total, and dtDetail gives individual records whose createdate is counted per
 * day. The fill and render methods only append items and rows, so calling them twice on the same
 * control duplicates entries.
 */
using System;
using System.Web;
using System.Data;
using System.Web.UI;

public class ReportingHelper
{
    /// <summary>
    /// For a current year Y, adds Y-5 through Y+2 as plain strings, eight items in ascending order.
    /// </summary>
    public static void InitYear(System.Web.UI.WebControls.ListControl ddl_year)
	{
        int year = DateTime.Now.Year;


        for (int i = year-5; i <= year + 2; i++)
        {
            ddl_year.Items.Add(i.ToString());
        }
	}
    /// <summary>
    /// Adds Y-10 through Y for current year Y, eleven items, none in the future.
    /// </summary>
    public static void InitYear2(System.Web.UI.WebControls.ListControl ddl_year)
    {
        int year = DateTime.Now.Year;

        for (int i = year - 10; i <= year ; i++)
        {
            ddl_year.Items.Add(i.ToString());
        }
    }
    /// <summary>
    /// Adds "1" to "12" with no zero padding, so month selection must compare against unpadded
    /// text.
    /// </summary>
    public static void InitMonth2(System.Web.UI.WebControls.ListControl ddl_month)
    {
        for (int i = 1; i <= 12;i++)
        {
            ddl_month.Items.Add(i.ToString());
        }
    }

    /// <summary>
    /// Only direct children of the placeholder are checked, and any non-LinkButton children are
    /// skipped.
    /// </summary>
    public static void setCurrentMonth(int month, System.Web.UI.WebControls.PlaceHolder ph_month)
    {
        foreach (Control item in ph_month.Controls)
        {
            if (item is System.Web.UI.WebControls.LinkButton)
            {
                System.Web.UI.WebControls.LinkButton ibtn = (System.Web.UI.WebControls.LinkButton)item;
                // String comparison: a CommandArgument of "3" matches month 3, but "03" does not
                // and stays unhighlighted.
                if (ibtn.CommandArgument.ToString() == month.ToString())
                {
                    ibtn.CssClass = "btn btn-flat btn-xs bg-green";
                }
                else
                {
                    ibtn.CssClass = "btn btn-flat btn-xs";
                }
            }
        }
    }
    /// <summary>
    /// The grid has one header row plus one row per dtSum row. Its columns are a name column, one
    /// column per day of dt's month, and a total column. A 30-day month gives 32 cells per row.
    /// </summary>
    public static void CountWeekAndDay(DateTime dt, DataTable dtSum, DataTable dtDetail, System.Web.UI.HtmlControls.HtmlTable tbl_cal)
    {

        string str_month = "";
        int m = dt.Month;

        // Zero-pads the month for the header label: 3 becomes "03", and 11 stays "11".
        if (m <= 9)
            str_month = "0" + m.ToString();
        else
            str_month = m.ToString();


        string name = "";
        string date = "";
        string result = "";

        int rowNum = dtSum.Rows.Count;
        int colNum = DateTime.DaysInMonth(dt.Year, dt.Month) + 2;
        // Midnight on the first day of dt's month. Day column j maps to datestart plus j-1 days,
        // so column 1 is day 1.
        DateTime datestart = DateTime.Parse(dt.Year.ToString() + "-" + dt.Month.ToString() + "-01");

        // Runs rowNum+1 times because row 0 is the header. Data row i reads dtSum row i-1.
        for (int i = 0; i <= rowNum; i++)
        {
            System.Web.UI.HtmlControls.HtmlTableRow tr = new System.Web.UI.HtmlControls.HtmlTableRow();
            if (i == 0)   //first row
            {
                for (int j = 0; j < colNum; j++)
                {

                    if (j == 0)   //first cell
                    {
                        System.Web.UI.HtmlControls.HtmlTableCell td = new System.Web.UI.HtmlControls.HtmlTableCell();
                        td.Attributes.Add("class", "tbheader");
                        td.Controls.Add(new LiteralControl("<div class=bioheader>" + dt.Year.ToString() + "年" + str_month + "月<br>问题数</div>"));
                        tr.Cells.Add(td);
                    }

                    else if (j == colNum - 1)   //last cell
                    {
                        System.Web.UI.HtmlControls.HtmlTableCell td = new System.Web.UI.HtmlControls.HtmlTableCell();
                        td.Attributes.Add("class", "tbheader");
                        td.Controls.Add(new LiteralControl("<div class=tbtotal>合计</div>"));  //合计
                        tr.Cells.Add(td);
                    }

                    else    //date cell
                    {
                        // DayOfWeek enum names are compared as text. Saturdays and Sundays get the
                        // extra "weekday" class so they can be styled apart.
                        if ((datestart.AddDays(j - 1)).DayOfWeek.ToString() != "Saturday" && (datestart.AddDays(j - 1)).DayOfWeek.ToString() != "Sunday")
                        {
                            System.Web.UI.HtmlControls.HtmlTableCell td = new System.Web.UI.HtmlControls.HtmlTableCell();
                            td.Attributes.Add("class", "tbheader");
                            // The column index doubles as the day number, zero-padded to two
                            // digits; for example, j=7 shows "07".
                            if (j <= 9)
                                td.Controls.Add(new LiteralControl("0" + j.ToString()));  //date
                            else
                                td.Controls.Add(new LiteralControl(j.ToString()));  //date
                            tr.Cells.Add(td);
                        }
                        else
                        {
                            System.Web.UI.HtmlControls.HtmlTableCell td = new System.Web.UI.HtmlControls.HtmlTableCell();
                            td.Attributes.Add("class", "tbheader weekday");
                            if (j <= 9)
                                td.Controls.Add(new LiteralControl("0" + j.ToString()));  //date
                            else
                                td.Controls.Add(new LiteralControl(j.ToString()));  //date
                            tr.Cells.Add(td);
                        }
                    }
                }
            }
            else
            {
                for (int j = 0; j < colNum; j++)
                {
                    if (j == 0)    //first cell
                    {
                        System.Web.UI.HtmlControls.HtmlTableCell td = new System.Web.UI.HtmlControls.HtmlTableCell();
                        td.Attributes.Add("class", "tbheader hd");
                        // The name is HTML-encoded here. The count in the total cell below is
                        // inserted as is.
                        td.Controls.Add(new LiteralControl(HttpUtility.HtmlEncode(dtSum.Rows[i - 1]["name"].ToString())));  //姓名
                        tr.Cells.Add(td);
                    }
                    else if (j == colNum - 1)  //last cell
                    {
                        System.Web.UI.HtmlControls.HtmlTableCell td = new System.Web.UI.HtmlControls.HtmlTableCell();
                        td.Attributes.Add("class", "tbcell");
                        td.Controls.Add(new LiteralControl(dtSum.Rows[i - 1]["count"].ToString()));  //统计
                        tr.Cells.Add(td);
                    }
                    else     //others cell
                    {
                        name = dtSum.Rows[i - 1]["name"].ToString();
                        // Half-open range covering exactly day j: from its midnight up to, but not
                        // including, the next midnight. The # delimiters mark date literals in a
                        // DataView filter.
                        date = " ( createdate >= #" + datestart.AddDays(j - 1).ToString() + "#  and  createdate < #" + datestart.AddDays(j).ToString() + "# ) ";
                        DataView dv = new DataView(dtDetail);
                        // Single quotes in the name are doubled so they stay inside the filter's
                        // string literal. A fresh DataView is built for every person-day cell.
                        dv.RowFilter = "   name='" + name.Replace("'", "''") + "' and " + date;
                        if (dv.Count > 0)
                        {
                            System.Web.UI.HtmlControls.HtmlTableCell td = new System.Web.UI.HtmlControls.HtmlTableCell();
                            td.Attributes.Add("class", "tbcell");
                            result = "";

                            // A nonzero match count is shown in a highlighted div. Days with no
                            // records get a non-breaking space so the cell still renders.
                            result = "<div class=cellred>" + dv.Count.ToString() + "</div>";
                            td.Controls.Add(new LiteralControl(result));

                            tr.Cells.Add(td);
                        }
                        else
                        {
                            System.Web.UI.HtmlControls.HtmlTableCell td = new System.Web.UI.HtmlControls.HtmlTableCell();
                            td.Attributes.Add("class", "tbcell");
                            td.Controls.Add(new LiteralControl("&nbsp;"));
                            tr.Cells.Add(td);
                        }
                    }
                }
            }
            tbl_cal.Rows.Add(tr);
        }
    }
}
