/*
 * Add, edit and delete form for one monthly salary record in hr_salary. Without an id in the query
 * string it opens in add mode. With an id, Restore loads that row, and staff code, year and month
 * are locked. The id is reread from the query string on every request, so update and delete target
 * that same row on postback. Add and update both fill blanks with "0" and compute the net total on
 * the server from the fields, ignoring the total box.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace profile.profile
{
    public partial class salary_salary_addedit : System.Web.UI.Page
    {
        /// <summary>
        /// Row key taken from the query string. Null or empty means add mode.
        /// </summary>
        public string id = "0";
        protected void Page_Load(object sender, EventArgs e)
        {
            id = Request.QueryString["id"];
            if (!Page.IsPostBack)
            {
                InitYear();
               

                int year = DateTime.Now.Year;
                int month = DateTime.Now.Month;
                ddl_year.SelectedValue = year.ToString();
                // Defaults the form to the current year and month. In edit mode, Restore then
                // replaces them.
                ddl_month.Text = month.ToString();
                
                if (string.IsNullOrEmpty(id))
                {
                    btn_add.Visible = true;
                    btn_update.Visible = false;
                    btn_del.Visible = false;
                }
                else
                {
                    // Fills the form from the stored row and locks the fields that identify the
                    // record, since the update statement never changes them.
                    Restore(id);
                    staffcode.Enabled = false;
                    ddl_month.Enabled = false;
                    ddl_year.Enabled = false;

                    btn_add.Visible = false;
                    btn_update.Visible = true;
                    btn_del.Visible = true;
                }

            }
        }
        public void InitYear()
        {
            int year = DateTime.Now.Year;


            // Adds Y-5 through Y+2 for current year Y, so a stored year outside that range cannot
            // be selected by Restore.
            for (int i = year - 5; i <= year + 2; i++)
            {
                ddl_year.Items.Add(i.ToString());
            }
        }
        public void Restore(string _id)
        {
            // Takes the first matching row. An id with no row makes Rows[0] throw.
            DataRow item = DBHelper.Instance.ExeDataSet(@"select * from hr_salary where id='" + (_id ?? "").Replace("'", "''") + "'").Tables[0].Rows[0];
            staffcode.Text = item["staffcode"].ToString();

            // Clears the current-date selection made in Page_Load before selecting the stored year
            // and month by text.
            ddl_year.SelectedIndex = -1;
            ddl_month.SelectedIndex = -1;

            ddl_year.Text = item["year"].ToString();
            ddl_month.Text = item["month"].ToString();
            // The "#.##" format keeps up to two decimals and renders zero as an empty string. For
            // example, 1234.50 shows "1234.5" and 0 shows "". Saving turns blanks back into "0".
            basic.Text = decimal.Parse(item["basic"].ToString()).ToString("#.##");
            overtime.Text = decimal.Parse(item["overtime"].ToString()).ToString("#.##");
            bonus.Text = decimal.Parse(item["bonus"].ToString()).ToString("#.##");
            othersubsidy.Text = decimal.Parse(item["othersubsidy"].ToString()).ToString("#.##");
            highsubsidy.Text = decimal.Parse(item["highsubsidy"].ToString()).ToString("#.##");
            retire.Text = decimal.Parse(item["retire"].ToString()).ToString("#.##");
            medical.Text = decimal.Parse(item["medical"].ToString()).ToString("#.##");
            unemployeed.Text = decimal.Parse(item["unemployeed"].ToString()).ToString("#.##");
            housing.Text = decimal.Parse(item["housing"].ToString()).ToString("#.##");
            nosalary.Text = decimal.Parse(item["nosalary"].ToString()).ToString("#.##");
            tax.Text = decimal.Parse(item["tax"].ToString()).ToString("#.##");
            adjust.Text = decimal.Parse(item["adjust"].ToString()).ToString("#.##");
            fullday.Text = decimal.Parse(item["fullday"].ToString()).ToString("#.##");
            total.Text = decimal.Parse(item["total"].ToString()).ToString("#.##");

        }

        protected void btn_add_Click(object sender, EventArgs e)
        {
            string displayname;
            string dept;
            // Blank fields become "0" so that double.Parse below and the insert both receive a
            // number. Non-numeric text makes double.Parse throw.
            string basic = this.basic.Text == "" ? "0" : this.basic.Text ;
            string overtime = this.overtime.Text == "" ? "0" : this.overtime.Text;
            string bonus = this.bonus.Text == "" ? "0" : this.bonus.Text;
            string othersubsidy = this.othersubsidy.Text == "" ? "0" : this.othersubsidy.Text;
            string highsubsidy = this.highsubsidy.Text == "" ? "0" : this.highsubsidy.Text;
            string fullday = this.fullday.Text == "" ? "0" : this.fullday.Text;
            string retire = this.retire.Text == "" ? "0" : this.retire.Text;
            string medical = this.medical.Text == "" ? "0" : this.medical.Text;
            string unemployeed = this.unemployeed.Text == "" ? "0" : this.unemployeed.Text;
            string housing = this.housing.Text == "" ? "0" : this.housing.Text;
            string nosalary = this.nosalary.Text == "" ? "0" : this.nosalary.Text;
            string tax = this.tax.Text == "" ? "0" : this.tax.Text;
            string adjust = this.adjust.Text == "" ? "0" : this.adjust.Text;
            double total =0;
            // Net pay: earnings, minus deductions, plus adjustment. For example, basic 5000,
            // overtime 300, housing 500, tax 200 and all others blank give 5000 + 300 - 500 - 200
            // = 4600.
            total= double.Parse(basic) + double.Parse(overtime) + double.Parse(bonus) + double.Parse(othersubsidy)
                + double.Parse(highsubsidy) + double.Parse(fullday) - double.Parse(retire) - double.Parse(medical)
                - double.Parse(unemployeed) - double.Parse(housing) - double.Parse(nosalary) - double.Parse(tax)
                + double.Parse(adjust);

            // Counts existing rows for the same staff code, year and month before inserting.
            object num = DBHelper.Instance.ExeScalar("select COUNT(*) from hr_salary where staffcode='" + staffcode.Text.Replace("'", "''") + "' and YEAR='" + ddl_year.SelectedItem.Value + "' and MONTH='" + ddl_month.SelectedItem.Value + "'");

            // A count of 1 stops the insert and tells the user to update the existing month
            // instead.
            if (num.ToString() == "1")
            {
                Helper.Result(this, "该月份工资已经添加，请更新");
                return;
            }

            string sql = @" insert into hr_salary(
            [displayname]
           ,[staffcode]
           ,[dept]
           ,[basic]
           ,[overtime]
           ,[bonus]
           ,[othersubsidy]
           ,[highsubsidy]
           ,[retire]
           ,[medical]
           ,[unemployeed]
           ,[housing]
           ,[nosalary]
           ,[tax]
           ,[adjust]
           ,[fullday]
           ,[total]
           ,[year]
           ,[month]) values 
        (
            @displayname
           ,@staffcode
           ,@dept
           ,@basic
           ,@overtime
           ,@bonus
           ,@othersubsidy
           ,@highsubsidy
           ,@retire
           ,@medical
           ,@unemployeed
           ,@housing
           ,@nosalary
           ,@tax
           ,@adjust
           ,@fullday
           ,@total
           ,@year
           ,@month
)";
            displayname = "";
            dept = "";
            try
            {
                // Looks up the display name and department for the staff code. An unknown code
                // leaves no rows, Rows[0] throws, and the catch reports the failure and stops
                // before any insert.
                DataRow item = DBHelper.Instance.ExeDataSet(@" SELECT   displayname, deptname  from hr_profiles left join hr_dept on hr_profiles.deptid= hr_dept.id where staffcode='" + staffcode.Text.Replace("'", "''") + "' ").Tables[0].Rows[0];

                displayname = item["displayname"].ToString();
                // The left join can leave the department empty, which is stored as an empty
                // string.
                dept = item["deptname"]?.ToString() ?? "";
            }
            catch
            {
                Helper.Result(this, "员工号不存在");
                return;
            }

         
            // Amounts go in as the entered strings, except total, which is the computed double.
            // Year and month come from the dropdown text.
            SqlParameter[] sp = new SqlParameter[]{
                  new SqlParameter("@displayname", displayname)
                 ,new SqlParameter("@staffcode", staffcode.Text)
                 ,new SqlParameter("@dept", dept) 
                 ,new SqlParameter("@basic", basic) 
                 ,new SqlParameter("@overtime", overtime)
                 ,new SqlParameter("@bonus", bonus)
                 ,new SqlParameter("@othersubsidy", othersubsidy)
                 ,new SqlParameter("@highsubsidy", highsubsidy)
                 ,new SqlParameter("@retire", retire)
                 ,new SqlParameter("@medical", medical)
                 ,new SqlParameter("@unemployeed", unemployeed)
                 ,new SqlParameter("@housing", housing)
                 ,new SqlParameter("@nosalary", nosalary)
                 ,new SqlParameter("@tax", tax)
                 ,new SqlParameter("@adjust", adjust)
                 ,new SqlParameter("@fullday", fullday)
                 ,new SqlParameter("@total", total)
                 ,new SqlParameter("@year", ddl_year.Text)
                 ,new SqlParameter("@month", ddl_month.Text)
            };
            DBHelper.Instance.ExeNonquery(sql, sp);
            Helper.Result(this, "操作成功");
        }

        protected void btn_update_Click(object sender, EventArgs e)
        {
            // Uses the same blank-to-zero rule and total formula as the add handler, so the two
            // must change together.
            string basic = this.basic.Text == "" ? "0" : this.basic.Text;
            string overtime = this.overtime.Text == "" ? "0" : this.overtime.Text;
            string bonus = this.bonus.Text == "" ? "0" : this.bonus.Text;
            string othersubsidy = this.othersubsidy.Text == "" ? "0" : this.othersubsidy.Text;
            string highsubsidy = this.highsubsidy.Text == "" ? "0" : this.highsubsidy.Text;
            string fullday = this.fullday.Text == "" ? "0" : this.fullday.Text;
            string retire = this.retire.Text == "" ? "0" : this.retire.Text;
            string medical = this.medical.Text == "" ? "0" : this.medical.Text;
            string unemployeed = this.unemployeed.Text == "" ? "0" : this.unemployeed.Text;
            string housing = this.housing.Text == "" ? "0" : this.housing.Text;
            string nosalary = this.nosalary.Text == "" ? "0" : this.nosalary.Text;
            string tax = this.tax.Text == "" ? "0" : this.tax.Text;
            string adjust = this.adjust.Text == "" ? "0" : this.adjust.Text;
            double total = 0;
            total = double.Parse(basic) + double.Parse(overtime) + double.Parse(bonus) + double.Parse(othersubsidy)
                + double.Parse(highsubsidy) + double.Parse(fullday)
                - double.Parse(retire) - double.Parse(medical)
                - double.Parse(unemployeed) - double.Parse(housing) - double.Parse(nosalary) - double.Parse(tax)
                + double.Parse(adjust);

            // Changes only the amounts and total. Staff code, name, department, year and month
            // keep their stored values.
            string sql = @" update hr_salary set basic=@basic, overtime=@overtime, bonus=@bonus,
othersubsidy=@othersubsidy, highsubsidy=@highsubsidy, retire=@retire,medical=@medical,unemployeed=@unemployeed,
housing=@housing, nosalary=@nosalary, tax=@tax, adjust=@adjust, fullday=@fullday,total=@total where id=@id";
            SqlParameter[] sp = new SqlParameter[]{
                  new SqlParameter("@basic", basic) 
                 ,new SqlParameter("@overtime", overtime)
                 ,new SqlParameter("@bonus", bonus)
                 ,new SqlParameter("@othersubsidy", othersubsidy)
                 ,new SqlParameter("@highsubsidy", highsubsidy)
                 ,new SqlParameter("@retire", retire)
                 ,new SqlParameter("@medical", medical)
                 ,new SqlParameter("@unemployeed", unemployeed)
                 ,new SqlParameter("@housing", housing)
                 ,new SqlParameter("@nosalary", nosalary)
                 ,new SqlParameter("@tax", tax)
                 ,new SqlParameter("@adjust", adjust)
                 ,new SqlParameter("@fullday", fullday)
                 ,new SqlParameter("@total", total)
                 ,new SqlParameter("@id", id)
            };
            DBHelper.Instance.ExeNonquery(sql, sp);
            Helper.Result(this, "操作成功", Request.RawUrl);
        }

        /// <summary>
        /// Removes the row whose id came from the query string on this request.
        /// </summary>
        protected void btn_delete_Click(object sender, EventArgs e)
        {
            DBHelper.Instance.ExeNonquery(" delete from hr_salary where id=@id", new SqlParameter[] { new SqlParameter("@id", id) });
            Helper.Result(this, "操作成功");
        }
    }
}
