/*
 * Tests the site end to end over HTTP: logging in against the employee workbook, filling the
 * payslip template from a month's salary workbook, uploading a month's workbook, editing the staff
 * list and saving the template. xUnit creates one WebSite for the whole class and a new class
 * instance for each test. The constructor therefore rewrites the employee list to the same two
 * rows, one staff member and one admin, before every test. Each test logs in with a fresh Browser
 * and posts WebForms pages back with their hidden fields, checking both the HTML and the files in
 * the site's copy.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using Xunit;
using static Salary.Web.Tests.Browser;

namespace Salary.Web.Tests
{
    /// <summary>The site's jobs that need no SQL Server, through HTTP against the site that web/start serves.</summary>
    public class WebSiteTests : IClassFixture<WebSite>
    {
        /// <summary>
        /// The shared running site, handed in by xUnit from the class fixture.
        /// </summary>
        private readonly WebSite site;

        public WebSiteTests(WebSite site)
        {
            this.site = site;
            // Values follow the header order (number, password, name, department, admin flag);
            // only 9000 is flagged as admin.
            site.WriteEmployees(
                new[] { "1001", "secret", "张三", "财务部", "否" },
                new[] { "9000", "boss", "李四", "人事部", "是" });
        }

        /// <summary>
        /// The first Get loads the login form so the Post carries its hidden state. The returned
        /// browser holds the session cookie and the page shown after login.
        /// </summary>
        private Browser LogIn(string staffcode, string password)
        {
            Browser browser = new Browser(site);
            browser.Get("profile/salary_salary_intro.aspx");
            browser.Post("profile/salary_salary_intro.aspx", (Content + "txt_username", staffcode), (Content + "txt_pwd", password), (Content + "Button1", "登录"));
            return browser;
        }

        [Fact]
        public void LogsInFromTheEmployeeListAndRefusesAWrongPassword()
        {
            using (Browser browser = LogIn("1001", "wrong"))
            {
                // A wrong password brings up an alert and shows the password box again.
                Assert.Contains("alert('密码不正确');", browser.Html);
                Assert.Contains(Content + "txt_pwd", browser.Html);
            }
            using (Browser browser = LogIn("1001", "secret"))
            {
                Assert.DoesNotContain(Content + "txt_pwd", browser.Html);
                Assert.Contains(DateTime.Now.ToString("yyyy年MM月", CultureInfo.InvariantCulture) + "工资单", browser.Html);
                // A staff member gets no link to the staff page; the admin below does.
                Assert.DoesNotContain("salary_salary_staff.aspx", browser.Html);
            }
            using (Browser browser = LogIn("9000", "boss"))
            {
                Assert.Contains("<a href=\"salary_salary_staff.aspx\">", browser.Html);
            }
        }

        [Fact]
        public void ShowsOnesPayslipFilledIntoTheTemplate()
        {
            // Placeholders in braces are column names; the last one names no column in the
            // workbook.
            File.WriteAllText(site.File("template/paper.html"), "<p>{姓名} {部门}: {实发薪金} ({没有的列})</p>");
            // The current month's salary workbook. Its employee numbers are written as numbers,
            // while the login uses the text "1001".
            WebSite.WriteWorkbook(site.File("app_data/salary/" + DateTime.Now.ToString("yyyy年MM月", CultureInfo.InvariantCulture) + "员工工资.xlsx"),
                new object[] { "员工号", "姓名", "部门", "基本工资", "实发薪金" },
                new object[] { 1002, "王五", "销售部", 6000, 5500 },
                new object[] { 1001, "张三", "财务部", 8000, 7450.5 });

            using (Browser browser = LogIn("1001", "secret"))
            {
                // Only the logged-in employee's row is used. 7450.5 keeps its decimal, and the
                // placeholder with no matching column stays as written.
                Assert.Contains("<p>张三 财务部: 7450.5 ({没有的列})</p>", browser.Html);
                Assert.DoesNotContain("王五", browser.Html);
            }
        }

        [Fact]
        public void UploadsAMonthsWorkbookAndListsIt()
        {
            // Uses next month so this file is never the one ShowsOnesPayslipFilledIntoTheTemplate
            // writes. March gives "04", and December gives 12 % 12 + 1, which is "01" of the same
            // year.
            string y = DateTime.Now.Year.ToString(), m = (DateTime.Now.Month % 12 + 1).ToString("00");
            string file = site.File("app_data/salary/" + y + "年" + m + "月员工工资.xlsx");
            // Removes any file left by an earlier run, so the existence checks below start from
            // nothing.
            File.Delete(file);
            // The workbook is built in a temp file and read back as the bytes to upload.
            string upload = Path.GetTempFileName();
            WebSite.WriteWorkbook(upload, new object[] { "员工号", "实发薪金" }, new object[] { "1001", 7000 });
            byte[] workbook = File.ReadAllBytes(upload);
            File.Delete(upload);

            using (Browser browser = LogIn("9000", "boss"))
            {
                browser.Get("profile/salary_salary_list.aspx");
                // The list page offers the upload popup for this year and month.
                Assert.Contains("Pop('upload_salary.aspx?y=" + y + "&m=" + m + "',600,450,'上传工资')", browser.Html);

                // Loads the upload form as the admin so its hidden fields can be reused.
                browser.Get("profile/upload_salary.aspx?y=" + y + "&m=" + m);
                // Only an admin's session uploads, even with the page's form.
                using (Browser anonymous = new Browser(site) { Html = browser.Html })
                {
                    // Posted without the admin's cookie, the form still gets a 200 answer, since
                    // Read would throw otherwise, yet no file is written.
                    anonymous.PostFile("profile/upload_salary.aspx?y=" + y + "&m=" + m, "ctl00$ContentPlaceHolder1$f", workbook, ("ctl00$ContentPlaceHolder1$Button1", "上传"));
                    Assert.False(File.Exists(file));
                }
                browser.PostFile("profile/upload_salary.aspx?y=" + y + "&m=" + m, "ctl00$ContentPlaceHolder1$f", workbook, ("ctl00$ContentPlaceHolder1$Button1", "上传"));
                Assert.Contains("alert('操作成功');", browser.Html);
                // The upload is stored byte for byte under the month's file name.
                Assert.Equal(workbook, File.ReadAllBytes(file));

                browser.Get("profile/salary_salary_list.aspx");
                Assert.Contains("<a href=_salary.aspx?y=" + y + "&m=" + m + " target=_blank > <img src=images/ok.gif > </a>", browser.Html);
                // _salary.aspx hands back the stored bytes.
                Assert.Equal(workbook, browser.GetBytes("profile/_salary.aspx?y=" + y + "&m=" + m, out HttpStatusCode status));
                Assert.Equal(HttpStatusCode.OK, status);

                // The file name is escaped because it holds non-ASCII characters; a direct request
                // into app_data is refused.
                browser.GetBytes("app_data/salary/" + Uri.EscapeDataString(y + "年" + m + "月员工工资.xlsx"), out status);
                Assert.Equal(HttpStatusCode.Forbidden, status);
            }
        }

        [Fact]
        public void AddsEditsAndDeletesAStaffRow()
        {
            // Reads the employee workbook anew on each call and returns row 2002, or null once it
            // is gone.
            Func<DataRow> row2002 = () => ExcelHelper.ExcelToTable(site.File("app_data/员工列表.xlsx")).Select("员工号='2002'").SingleOrDefault();
            using (Browser browser = LogIn("9000", "boss"))
            {
                browser.Get("profile/salary_salary_staff.aspx");
                // Adds employee 2002 through the form; afterwards both the workbook and the list
                // page show the row.
                browser.Post("profile/salary_salary_staff.aspx", (Content + "txt_员工号", "2002"), (Content + "txt_密码", "pw"),
                    (Content + "txt_姓名", "赵六"), (Content + "txt_部门", "销售部"), (Content + "ddl_管理员", "否"), (Content + "btn_add", "添加"));
                Assert.Equal(new object[] { "2002", "pw", "赵六", "销售部", "否" }, row2002().ItemArray);
                Assert.Contains("<td>赵六</td>", browser.Html);

                // Searching for the new name leaves it as the only listed row, so Edit$0 below
                // edits it. The key is posted again together with the edit.
                browser.Post("profile/salary_salary_staff.aspx", (Content + "txt_key", "赵六"), (Content + "btn_search", "查询"));
                browser.Post("profile/salary_salary_staff.aspx", ("__EVENTTARGET", Content + "gv_lists"), ("__EVENTARGUMENT", "Edit$0"), (Content + "txt_key", "赵六"));
                // The edit row has four text inputs (password, name, department and admin flag);
                // the employee number is not among them.
                Assert.Equal(new[] { "pw", "赵六", "销售部", "否" }, browser.Inputs(Content + "gv_lists$").Select(b => b.Value));
                // Reloading the page clears the search.
                browser.Get("profile/salary_salary_staff.aspx");

                // Unfiltered, the rows are 1001, 9000 and 2002, so index 2 is the new row.
                browser.Post("profile/salary_salary_staff.aspx", ("__EVENTTARGET", Content + "gv_lists"), ("__EVENTARGUMENT", "Edit$2"));
                var boxes = browser.Inputs(Content + "gv_lists$");
                Assert.Equal(new[] { "pw", "赵六", "销售部", "否" }, boxes.Select(b => b.Value));
                // The update link's postback target is read from the HTML, where its quotes appear
                // as &#39;.
                string update = System.Text.RegularExpressions.Regex.Match(browser.Html, @"__doPostBack\(&#39;([^&]+)&#39;,&#39;&#39;\)"">更新").Groups[1].Value;
                // Posts the update using the edit boxes' names as the page gave them.
                browser.Post("profile/salary_salary_staff.aspx", ("__EVENTTARGET", update), ("__EVENTARGUMENT", ""),
                    (boxes[0].Name, "pw2"), (boxes[1].Name, "赵六"), (boxes[2].Name, "市场部"), (boxes[3].Name, "是"));
                Assert.Equal(new object[] { "2002", "pw2", "赵六", "市场部", "是" }, row2002().ItemArray);

                // Deleting index 2 removes 2002 from both the page and the workbook, leaving the
                // constructor's two rows.
                browser.Post("profile/salary_salary_staff.aspx", ("__EVENTTARGET", Content + "gv_lists"), ("__EVENTARGUMENT", "Delete$2"));
                Assert.Null(row2002());
                Assert.DoesNotContain("赵六", browser.Html);
                Assert.Equal(2, ExcelHelper.ExcelToTable(site.File("app_data/员工列表.xlsx")).Rows.Count);
            }
        }

        // The text in the template editor (HtmlEdit's text box).
        private static string Editor(Browser browser)
        {
            // The pattern skips one optional line break after the opening tag and takes the text
            // up to the next '<'. The result is HTML-decoded, since the template's tags arrive
            // escaped inside the textarea.
            return WebUtility.HtmlDecode(System.Text.RegularExpressions.Regex.Match(browser.Html, "<textarea [^>]*>\\r?\\n?([^<]*)</textarea>").Groups[1].Value);
        }

        [Fact]
        public void SavesThePayslipTemplate()
        {
            string template = "<table><tr><td>{姓名}</td><td>{实发薪金}</td></tr></table>";
            using (Browser browser = LogIn("9000", "boss"))
            {
                browser.Get("profile/salary_salary_paper.aspx");
                // A staff member's session that posts the page's form back saves nothing.
                using (Browser staff = LogIn("1001", "secret"))
                {
                    // The saved template before the staff member's attempt, for comparison
                    // afterwards.
                    string saved = File.ReadAllText(site.File("template/paper.html"));
                    // The staff session takes over the admin's loaded form, so its post carries
                    // the admin page's hidden fields but the staff member's cookie.
                    staff.Html = browser.Html;
                    staff.Post("profile/salary_salary_paper.aspx", (Content + "HtmlEdit1$content", "<p>{姓名}</p>"), (Content + "btn_save", "保存"));
                    Assert.Equal(saved, File.ReadAllText(site.File("template/paper.html")));
                }
                // The admin's save writes the file and shows the template back in the editor.
                browser.Post("profile/salary_salary_paper.aspx", (Content + "HtmlEdit1$content", template), (Content + "btn_save", "保存"));
                Assert.Equal(template, File.ReadAllText(site.File("template/paper.html")));
                Assert.Equal(template, Editor(browser));

                // btn_read_default is raised as the postback target. It loads paper_default.html
                // into the editor without writing paper.html.
                browser.Post("profile/salary_salary_paper.aspx", ("__EVENTTARGET", Content + "btn_read_default"), ("__EVENTARGUMENT", ""),
                    (Content + "HtmlEdit1$content", template));
                Assert.Equal(File.ReadAllText(site.File("template/paper_default.html")), Editor(browser));
                Assert.Equal(template, File.ReadAllText(site.File("template/paper.html")));
            }
        }
    }
}
