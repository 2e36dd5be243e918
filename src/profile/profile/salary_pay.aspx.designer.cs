namespace profile.profile
{
    public partial class salary_pay
    {
        protected global::System.Web.UI.WebControls.DropDownList ddl_year;
        protected global::System.Web.UI.WebControls.DropDownList ddl_dept;
    }
}
