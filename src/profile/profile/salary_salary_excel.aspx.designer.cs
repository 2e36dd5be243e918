namespace profile.profile
{
    public partial class salary_salary_excel
    {
        protected global::System.Web.UI.WebControls.FileUpload f;
        protected global::System.Web.UI.WebControls.Button btn_upload;
        protected global::System.Web.UI.WebControls.FileUpload f2;
        protected global::System.Web.UI.WebControls.Button btn_upload2;
    }
}
