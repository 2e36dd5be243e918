/*
 * Page of monthly salary totals for one year, optionally limited to one department. On first load
 * it fills the year and department lists and runs Bind. Bind runs again whenever either list
 * changes. Bind fills the public table with one summed row per month. The markup then pulls single
 * cells from it through GetSalary, so Bind must run before GetSalary is called in the same
 * request.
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
    public partial class salary_pay : System.Web.UI.Page
    {
        public DataTable table = new DataTable();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                InitYear();
                // Selects the current year, which InitYear has just added in the range Y-8 to Y+2.
                ddl_year.Text = DateTime.Now.Year.ToString();

                string sql = " select deptname from hr_dept order by path asc  ";
                System.Data.DataSet ds_corp = DBHelper.Instance.ExeDataSet(sql);
                ddl_dept.DataSource = ds_corp;
                ddl_dept.DataTextField = "deptname";
                ddl_dept.DataValueField = "deptname";

                ddl_dept.DataBind();

                Bind();

            }
        }

        public void InitYear()
        {
            int year = DateTime.Now.Year;


            for (int i = year - 8; i <= year + 2; i++)
            {
                ddl_year.Items.Add(i.ToString());
            }
        }

        public void Bind()
        {
            string sql = @"   SELECT sum(basic) as 基本工资
      ,sum(overtime) as 加班费  
      ,sum(bonus) as 奖金  
      ,sum(othersubsidy) as 其他补贴  
      ,sum(highsubsidy) as 高温津贴 
      ,sum(fullday) as 满勤奖  
      ,sum(retire) as 养老保险金  
      ,sum(medical) as 医疗保险金  
      ,sum(unemployeed) as 失业保险金  
      ,sum(housing) as 住房公积金  
      ,sum(nosalary) as 无薪假期  
      ,sum(tax) as 个人所得税  
      ,sum(adjust) as 其他调整        
      ,sum(total) as 实发薪金      
      ,month  月份    
      FROM  [hr_salary] where year=" + ddl_year.Text;

            // An empty department value leaves the query unfiltered, summing all departments.
            if (ddl_dept.SelectedItem.Value != "")
            {
                sql += " and dept='" + ddl_dept.SelectedItem.Value.Replace("'", "''") + "' ";
            }
            sql += @"  group by month ";

            // The query groups by month, so the table holds at most one row per month that has
            // salary records.
            table = DBHelper.Instance.ExeDataSet(sql).Tables[0];
            ViewState["source"] = table;
        }

        /// <summary>
        /// Finds the row whose 月份 column equals month and returns the named column rounded to a
        /// whole number. For example, 1234.6 gives "1235". Months with no row return "0".
        /// </summary>
        public object GetSalary(object salaryType, object month)
        {
            DataView dv = new DataView(table);
            dv.RowFilter = "月份=" + month;
            if (dv.Count > 0)
            {
                DataRowView drv = dv[0];
                return float.Parse(drv[salaryType + ""].ToString()).ToString("0");
            }
            else
            {
                return "0";
            }

        }
     
        protected void ddl_year_SelectedIndexChanged(object sender, EventArgs e)
        {
            Bind();
        }
        protected void ddl_dept_SelectedIndexChanged(object sender, EventArgs e)
        {
            Bind();
        }
    }
}
