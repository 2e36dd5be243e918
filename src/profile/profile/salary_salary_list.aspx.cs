/*
 * Admin-only overview of the twelve months of a chosen year. For each month it checks whether the
 * salary workbook exists. If it does, the cell links to _salary.aspx; if not, the cell opens
 * upload_salary.aspx in a popup through the page's Pop script. The table is built as an HTML
 * string and placed in a label on the first load and whenever the year changes.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using helpdesk.helpdesk;
using System.IO;
using System.Data.SqlClient;
using System.Drawing.Imaging;
namespace profile.profile
{
    public partial class salary_salary_list : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // The admin flag is the "1" written to session at login on salary_salary_intro.
                if (Session["isadmin"] == null || Session["isadmin"].ToString() != "1")
                {
                    Response.Redirect("salary_salary_intro.aspx");
                }
                ReportingHelper.InitYear(ddl_year);
                // If the current year is not in the list, FindByValue returns null and the empty
                // catch keeps the default selection.
                try
                {
                    ddl_year.Items.FindByValue(System.DateTime.Now.Year.ToString()).Selected = true;
                }
                catch
                { }
                Bind();
            }
        }

        public void Bind()
        {
            string year = ddl_year.SelectedItem.Value;
            lbl_title.Text = year + "年员工工资";
            string r = "";
            r = "<table id=data class='table table-bordered'>";
            r += "<tr> <th>01月</th>  <th>02月</th>   <th>03月</th>   <th>04月</th>   <th>05月</th>   <th>06月</th>   <th>07月</th>   <th>08月</th>  <th>09月</th>  <th>10月</th>   <th>11月</th>   <th>12月</th> </tr>   ";
            r += "<tr>";
            // The loop pads months exactly as salary_salary_intro does, so that page, this one and
            // _salary.aspx all look for the same file names.
            for (int i=1;i<=12;i++)
            {
                string m = "";
                if (i>9)
                {
                    m = i.ToString();
                }
                else
                {
                    m = "0" + i.ToString();
                }

                string fileName = year + "年"+ m+"月员工工资.xlsx";
                string vFile = Server.MapPath("../app_data/salary/" + fileName);
                if (File.Exists(vFile))
                {
                    // m is passed already padded, which _salary.aspx needs because it joins the
                    // query values into the name unchanged.
                    r = r + "<td> <a href=_salary.aspx?y="+year+"&m="+m+" target=_blank > <img src=images/ok.gif > </a> </td>";
                }
                else
                {
                    r = r + "<td> <a href=### onclick=Pop('upload_salary.aspx?y=" + year + "&m=" + m + "',600,450,'上传工资')> <img src=images/add.jpg> </a> </td>";

                }
            }
            r += "</tr>";
            r += "</table>";
            lbl_table.Text = r;
        }

        protected void ddl_year_SelectedIndexChanged(object sender, EventArgs e)
        {
            Bind();
        }
    }


}
