/*
 * Admin page for maintaining the staff workbook that the login page reads. Bind loads the workbook
 * once into ViewState with 员工号 as primary key, and the grid's edit, update, delete and paging
 * events, the search and the add button all work on that cached table. Each change is written back
 * with TableToExcel, the cache is cleared, and Bind reloads from disk. A second _default class
 * here simply redirects to the intro page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using helpdesk.helpdesk;
using System.Data.SqlClient;
using System.Drawing.Imaging;
using System.Data;
namespace salary.profile
{
    public partial class salary_salary_staff : System.Web.UI.Page
    {
        public string vFile = "../app_data/员工列表.xlsx";
        protected void Page_Load(object sender, EventArgs e)
        {
            // Checked on every request, postbacks included, before any handler runs.
            if (Session["isadmin"] == null || Session["isadmin"].ToString() != "1")
            {
                Response.Redirect("salary_salary_intro.aspx");
            }
            if (!Page.IsPostBack)
            {
                Bind();
            }
        }

        public void Bind()
        {
            try
            {
                // Keeping the table in ViewState lets postbacks reuse it without rereading the
                // file; writers set it to null to force a reload.
                DataTable dt = this.ViewState["table"] as DataTable;
                if (dt == null)
                {
                    dt = ExcelHelper.ExcelToTable(vFile);
                    DataColumn dc = dt.Columns["员工号"];
                    DataColumn[] pk = new DataColumn[] { dc };
                    // Setting the key throws when 员工号 values repeat, and the catch then shows the
                    // message asking for duplicates to be removed.
                    dt.PrimaryKey = pk;
                    this.ViewState["table"] = dt;
                }
                gv_lists.DataSource = dt;
                gv_lists.DataBind();
            }
            catch
            {
                Helper.Result(this, "员工号列不唯一，请收到打开app_data下的员工列表.xlsx，删除重复列");
            }
        }

        protected void gv_lists_RowEditing(object sender, GridViewEditEventArgs e)
        {
            gv_lists.EditIndex = e.NewEditIndex;
            // With a search active, the search is re-run so EditIndex points into the same
            // filtered rows the user clicked.
            if (txt_key.Text != "")
            {
                btn_search_Click(sender, e);
            }
            else
            {
                Bind();
            }
        }

        protected void gv_lists_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {
            DataTable dt = this.ViewState["table"] as DataTable;
            GridViewRow gr = gv_lists.Rows[e.RowIndex];
            // Cell 0 holds the read-only key, and cells 1-4 hold edit TextBoxes in the order 密码,
            // 姓名, 部门, 管理员, so the grid's column order must match.
            string w1 = gr.Cells[0].Text;
            string w2 = ((TextBox)gr.Cells[1].Controls[0]).Text;
            string w3 = ((TextBox)gr.Cells[2].Controls[0]).Text;
            string w4 = ((TextBox)gr.Cells[3].Controls[0]).Text;
            string w5 = ((TextBox)gr.Cells[4].Controls[0]).Text;

         
            // Find relies on the primary key set in Bind, so ViewState must hold a table that came
            // through Bind.
            DataRow dr = dt.Rows.Find(w1);
            dr["密码"] = w2;
            dr["姓名"] = w3;
            dr["部门"] = w4;
            dr["管理员"] = w5;
            dt.AcceptChanges();
            ExcelHelper.TableToExcel(dt, vFile);
            this.ViewState["table"] = null;
            gv_lists.EditIndex = -1;
            Bind();
        }

        protected void btn_search_Click(object sender, EventArgs e)
        {
            DataTable dt = this.ViewState["table"] as DataTable;
            DataView dv = new DataView(dt);
            // Quotes are doubled for the RowFilter literal; the % on both sides matches the key
            // anywhere in 员工号 or 姓名.
            string key = txt_key.Text.Replace("'", "''");
            dv.RowFilter = " (员工号 like '%" + key+ "%') or  (姓名 like '%" + key + "%') ";
            gv_lists.DataSource = dv;
            gv_lists.DataBind();


        }

        protected void gv_lists_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gv_lists.PageIndex = e.NewPageIndex;
            Bind();
        }

        protected void gv_lists_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
        {
            gv_lists.EditIndex = -1;
            Bind();
        }

        protected void gv_lists_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
         
            DataTable dt = this.ViewState["table"] as DataTable;
            GridViewRow gr = gv_lists.Rows[e.RowIndex];
            string w1 = gr.Cells[0].Text;
            DataRow dr = dt.Rows.Find(w1);
            // Delete only marks the row, and AcceptChanges removes it before the table is written
            // to the file.
            dr.Delete();
            dt.AcceptChanges();
            ExcelHelper.TableToExcel(dt, vFile);
            this.ViewState["table"] = null;
            Bind();
        }

        protected void btn_add_Click(object sender, EventArgs e)
        {
            DataTable dt = this.ViewState["table"] as DataTable;
            string w1 = txt_员工号.Text;
            string w2 = txt_密码.Text;
            string w3 = txt_姓名.Text;
            string w4 = txt_部门.Text;
            // The drop-down's display text is stored as is; login treats only "是" as admin.
            string w5 = ddl_管理员.SelectedItem.Text;
            DataRow dr = dt.Rows.Find(w1);
            // The primary-key lookup refuses a duplicate 员工号 before NewRow, which keeps the key
            // constraint from throwing on Add.
            if (dr != null)
            {
                Helper.Result(this.Page,"员工号已经存在");
                return;
            }
            dr = dt.NewRow();
            dr["员工号"] = w1;
            dr["密码"] = w2;
            dr["姓名"] = w3;
            dr["部门"] = w4;
            dr["管理员"] = w5;
            dt.Rows.Add(dr);
            dt.AcceptChanges();
            // Only these three boxes are cleared; the department box and admin choice keep their
            // values for the next entry.
            txt_员工号.Text = "";
            txt_姓名.Text = "";
            txt_密码.Text = "";
         
            ExcelHelper.TableToExcel(dt, vFile);
            this.ViewState["table"] = null;
            gv_lists.EditIndex = -1;
            Bind();

        }
    }

    /// <summary>
    /// Second page class in this namespace that always sends visitors on to
    /// salary_salary_intro.aspx.
    /// </summary>
    public class _default : Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Response.Redirect("salary_salary_intro.aspx");
        }
    }

}
