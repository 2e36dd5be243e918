/*
 * Imports a monthly salary spreadsheet into the hr_salary table. On first load, Page_Load fills
 * the year and month lists and selects today's values. Button1_Click saves the upload under
 * app_data and reads it into a DataTable with ExcelHelper. BuckCopy bulk-writes the rows, and SQL
 * updates then stamp the chosen year and month onto them. Finally, it copies display names and
 * departments from hr_profiles.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace profile.profile
{
    public partial class salary_salary_import : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                InitYear();
                InitMonth();
                DateTime today = DateTime.Today;
                ddl_year.Text = today.Year.ToString();
                ddl_month.Text = today.Month.ToString();
            }
        }
        public void InitYear()
        {
            int year = DateTime.Now.Year;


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
            string row_path = "";
            if (FileUpload1.HasFile)
            {
                // The saved name is a timestamp plus the original extension, for example
                // 250314093015.xlsx.
                row_path = "../app_data/" + DateTime.Now.ToString("yyMMddHHmmss") + System.IO.Path.GetExtension(FileUpload1.PostedFile.FileName);
                FileUpload1.SaveAs(Server.MapPath(row_path));

            }
            // With no uploaded file, the method returns before touching the database.
            if (row_path == "")
                return;

            DataTable dt = ExcelHelper.ExcelToTable(row_path);
            BuckCopy("hr_salary", dt);
            // 新导入的行还没有年份和月份，所以这里只删除该月原有的记录
            if (cb_del.Checked)
            {
                DBHelper.Instance.ExeNonquery(" delete from hr_salary where year=" + ddl_year.Text + " and month=" + ddl_month.Text);
            }

            string sql = "";
            // Blank spreadsheet rows become staffcode and displayname '0' in BuckCopy, so they are
            // removed here. Every row still lacking both year and month then gets the chosen
            // period.
            sql = @" delete from hr_salary where staffcode='0' and displayname='0' ; update hr_salary set year=" + ddl_year.Text + " , month=" + ddl_month.Text + " where year is null and month is null ";
            DBHelper.Instance.ExeNonquery(sql);


            // Only rows whose staffcode exists in hr_profiles are updated; the others keep the
            // name and department from the spreadsheet.
            sql = @" update hr_salary set hr_salary.displayname=hr_profiles.displayname, hr_salary.dept=hr_profiles.dept
from hr_salary inner join hr_profiles  on hr_salary.staffcode=hr_profiles.StaffCode 
where  year=" + ddl_year.Text + " and month=" + ddl_month.Text;
            DBHelper.Instance.ExeNonquery(sql);

            Helper.Result(this, "操作成功");

        }
        public void BuckCopy(String strTableName, DataTable dtData)
        {
            int DataColumns = dtData.Columns.Count;
            foreach (DataRow row in dtData.Rows)
            {
                for (int i = 0; i < DataColumns; i++)
                {
                    // A DBNull cell also gives an empty string, so every empty or missing cell,
                    // text or numeric, is stored as "0".
                    if (row[i].ToString() == "")
                    {
                        row[i] = "0";
                    }
                }
            }
           
           
            string connectionString = Helper.GetCon("connectionString");
                                                                         //调用BulkCopy方法实现批量数据导入
            DataTable dtTarget = new DataTable();
            // Each pair holds the table column first and the spreadsheet header second.
            List<string[]> sourceFieldsIndex = new List<string[]>();
            sourceFieldsIndex.Add(new string[] { "displayname", "姓名" });
            sourceFieldsIndex.Add(new string[] { "staffcode", "员工号" });
            sourceFieldsIndex.Add(new string[] { "dept", "部门" });


            sourceFieldsIndex.Add(new string[] { "basic", "基本工资" });
            sourceFieldsIndex.Add(new string[] { "overtime", "加班费" });
            sourceFieldsIndex.Add(new string[] { "bonus", "奖金" });

            sourceFieldsIndex.Add(new string[] { "othersubsidy", "其他补贴" });
            sourceFieldsIndex.Add(new string[] { "highsubsidy", "高温津贴" });
            sourceFieldsIndex.Add(new string[] { "fullday", "满勤奖" });

            sourceFieldsIndex.Add(new string[] { "retire", "养老保险金" });
            sourceFieldsIndex.Add(new string[] { "medical", "医疗保险金" });
            sourceFieldsIndex.Add(new string[] { "unemployeed", "失业保险金" });


            sourceFieldsIndex.Add(new string[] { "housing", "住房公积金" });
            sourceFieldsIndex.Add(new string[] { "nosalary", "无薪假期" });
            sourceFieldsIndex.Add(new string[] { "tax", "个人所得税" });
            sourceFieldsIndex.Add(new string[] { "adjust", "其他调整" });
            sourceFieldsIndex.Add(new string[] { "total", "实发薪金" });

            using (SqlBulkCopy sqlBC = new SqlBulkCopy(connectionString, SqlBulkCopyOptions.KeepIdentity))
            {
                //设置要批量写入的表
                sqlBC.DestinationTableName = strTableName;

                //自定义的datatable和数据库的字段进行对应
                for (int i = 0; i < sourceFieldsIndex.Count; i++)
                {
                    // Because mappings are set, only these columns are copied; a spreadsheet
                    // lacking one of these headers makes WriteToServer fail.
                    sqlBC.ColumnMappings.Add(sourceFieldsIndex[i][1], sourceFieldsIndex[i][0]);
                }
                //批量写入
                sqlBC.WriteToServer(dtData);
                //批量写入完成后关闭对象
                sqlBC.Close();
            }
        }

    }
}
