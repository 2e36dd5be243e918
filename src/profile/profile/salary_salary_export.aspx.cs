/*
 * Exports one month of salary rows to a spreadsheet. On first load it fills year and month lists
 * and selects today's year and month. The button queries hr_salary for the chosen period, with
 * headings as column aliases. It writes the result to a new file under the temp folder and sends
 * the browser there.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace profile.profile
{
    public partial class salary_salary_export : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                InitYear();
                InitMonth();
                DateTime today = DateTime.Today;
                ddl_year.Text = today.Year.ToString();
                // Month items are unpadded, so the unpadded month number selects the matching
                // entry.
                ddl_month.Text = today.Month.ToString();
            }
        }
        public void InitYear()
        {
            int year = DateTime.Now.Year;


            // Adds Y-4 through Y+2 for current year Y, seven items.
            for (int i = year - 4; i <= year + 2; i++)
            {
                ddl_year.Items.Add(i.ToString());
            }
        }
        public void InitMonth()
        {
            for (int i = 1; i <= 12; i++)
            {
                ddl_month.Items.Add(i.ToString());
            }
        }
        protected void Button1_Click(object sender, EventArgs e)
        {
         
            string sql = @"

select 
 displayname as 姓名,
 staffcode as 员工号, 
 dept as 部门,

 basic as 基本工资,
 overtime as 加班费,
 bonus as 奖金,

 othersubsidy as 其他补贴,
 highsubsidy as 高温津贴,
 fullday as 满勤奖,

 retire as 养老保险金,
 medical as 医疗保险金,
 unemployeed as 失业保险金,


 housing as 住房公积金,
 nosalary as 无薪假期,
 tax as 个人所得税,
 adjust as 其他调整,
 total as 实发薪金 

 from hr_salary 
where year=" + ddl_year.SelectedItem.Value + " and month=" + ddl_month.SelectedItem.Value;


            DataSet ds = DBHelper.Instance.ExeDataSet(sql);
            // A new GUID per export keeps concurrent downloads from overwriting each other. The
            // same relative path is used both to write the file and to redirect to it.
            string filename = "../temp/" + Guid.NewGuid().ToString() + ".xlsx";
            ExcelHelper.TableToExcel(ds.Tables[0], filename);
            Response.Redirect(filename);

        }
    }
}
