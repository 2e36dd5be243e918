/*
 * Lets an employee sign in against the staff workbook and then view their own payslip for a chosen
 * year and month. Login looks for a row whose 员工号 and 密码 both match the typed text. It stores the
 * employee number and a "1"/"0" admin flag in session, which the admin pages also read.
 * GetMySalary then loads that month's workbook, takes the row for the session employee number, and
 * fills the {column} placeholders of template/paper.html from it. Changing either drop-down
 * rebuilds the payslip.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using helpdesk.helpdesk;
using System.IO;
using System.Text.RegularExpressions;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Imaging;
namespace profile.profile
{
    public partial class salary_salary_intro : System.Web.UI.Page
    {
        /// <summary>
        /// Same relative path as vFile in salary_salary_staff, so logins use the list that page
        /// edits.
        /// </summary>
        public string vFile = "../app_data/员工列表.xlsx";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                if (Session["staffcode"] != null)
                {
                    ReportingHelper.InitYear(ddl_year);
                    ReportingHelper.InitMonth2(ddl_month);
                    // Assumes InitYear lists the current year and InitMonth2 uses unpadded month
                    // values such as "3", since FindByValue must find both.
                    ddl_year.Items.FindByValue(System.DateTime.Now.Year.ToString()).Selected = true;
                    ddl_month.Items.FindByValue(System.DateTime.Now.Month.ToString()).Selected = true;
                    GetMySalary();
                    pnl_login.Visible = false;
                    pnl_salary.Visible = true;
                }
                else
                {
                    pnl_login.Visible = true;
                    pnl_salary.Visible = false;
                }
            }
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            DataTable dt = ExcelHelper.ExcelToTable(vFile);
            DataView dv = new DataView(dt);
            // Single quotes are doubled so the typed text stays inside the RowFilter string
            // literals; both conditions must hold on the same row.
            dv.RowFilter = "员工号='"+txt_username.Text.Replace("'", "''")+"' and 密码='"+txt_pwd.Text.Replace("'", "''")+"'";
            if (dv.Count > 0)
            {
                Session["staffcode"] = dv[0]["员工号"];
        
                // Only a trimmed 管理员 value of "是" yields "1"; the list and staff pages admit only
                // "1".
                Session["isadmin"] = dv[0]["管理员"].ToString().Trim() == "是" ? "1" : "0";
     
                // Redirecting to this page starts a fresh non-postback load, so Page_Load fills
                // the drop-downs and shows the salary panel.
                Response.Redirect("salary_salary_intro.aspx");
            }
            else
            {
                Helper.Result(this, "密码不正确");
            }
        }

        public void GetMySalary()
        {
            string y = ddl_year.SelectedItem.Value;
            // Pads to two digits so the name matches the upload naming: 3 becomes "03", and 11
            // stays "11".
            int nm = int.Parse(ddl_month.SelectedItem.Value);
            string m = "";
            if (nm>9)
            {
                m = nm.ToString();
            }
            else
            {
                m = "0"+nm.ToString();
            }
            lbl_title.Text = y + "年" + m + "月工资单";
            string vfile = "../app_data/salary/"+y+"年"+m+"月员工工资.xlsx";
            if (System.IO.File.Exists(Server.MapPath(vfile)))
            {
                DataTable dt =ExcelHelper.ExcelToTable(vfile);
                DataView dv = new DataView(dt);
                dv.RowFilter = "员工号='" + Session["staffcode"]?.ToString() + "'";
                if (dv.Count > 0)
                {
                    DataRowView dr = dv[0];
                    string s = File.ReadAllText(Server.MapPath("../template/paper.html"));
                    string result = s;
                     // Each match is one {...} run with no closing brace inside, and the text
                     // between the braces is used as a column name.
                     string pattern = @"\{([^\}]+)\}";    
                    Regex regex = new Regex(pattern);    
                    MatchCollection matchs = regex.Matches(s);
                    foreach (Match ss in matchs)
                    {
                        string s1 = ss.Value;
                        string col = ss.Value.Replace("{","").Replace("}","");
                        // Replace swaps every occurrence at once. A placeholder naming an unknown
                        // column makes dr[col] throw, and the empty catch leaves that placeholder
                        // in the output.
                        try
                        {
                            result = result.Replace(s1,dr[col].ToString());
                        }
                        catch
                        { 
                        }
                    }
               
            
                    lbl_result.Text = result;
                    lbl_result.ForeColor = System.Drawing.Color.Black;
                }
                else
                {
                    lbl_result.Text = "未查询到您的工资";
                    lbl_result.ForeColor = System.Drawing.Color.Red;
                }
            }
            else
            {
                lbl_result.Text = "工资文件不存在";
                lbl_result.ForeColor = System.Drawing.Color.Red;
            }
        }

        /// <summary>
        /// Both drop-downs post back and rebuild the payslip for the new selection.
        /// </summary>
        protected void ddl_month_SelectedIndexChanged(object sender, EventArgs e)
        {
            GetMySalary();
        }

        protected void ddl_year_SelectedIndexChanged(object sender, EventArgs e)
        {
            GetMySalary();
        }

    }
}
