/*
 * Holds the field declarations of a Telerik report class and a helper that puts a logo image into
 * one of its picture boxes. The fields hold the report's items: a detail section, an SQL data
 * source, panels, two tables, many numbered text boxes and two picture boxes. SetValue is the only
 * method here, and it changes just one item, the logo picture box. Both picture boxes are public,
 * so any code that holds a report instance can also set or replace their images.
 */
namespace Salary.Reports
{
    /// <summary>
    /// Summary description for SalaryFish1405.
    /// </summary>
    public partial class SalaryFish1405 : Telerik.Reporting.Report
    {
        /// <summary>
        /// Telerik Reporting renders the detail section once for each row of the report's data, so
        /// its contents repeat per record.
        /// </summary>
        private Telerik.Reporting.DetailSection detail;
        /// <summary>
        /// Runs an SQL command against a database connection, and items bound to this source read
        /// their values from the rows it returns.
        /// </summary>
        private Telerik.Reporting.SqlDataSource sqlDataSource1;
        /// <summary>
        /// Groups report items so they are positioned and laid out together as one block.
        /// </summary>
        private Telerik.Reporting.Panel panel5;
        /// <summary>
        /// Arranges cells in rows and columns, and can repeat rows for the data it is bound to.
        /// </summary>
        private Telerik.Reporting.Table table1;
        /// <summary>
        /// Each text box shows either fixed text or the result of an expression, and the numbered
        /// ones only tell apart the many labels and values in the layout.
        /// </summary>
        private Telerik.Reporting.TextBox textBox1;
        private Telerik.Reporting.TextBox textBox2;
        /// <summary>
        /// SetValue fills this picture box from the project resources. Because the field is public,
        /// outside code can assign a different image after construction, which replaces the
        /// resource logo.
        /// </summary>
        public Telerik.Reporting.PictureBox pictureBoxLogoValrolor;
        /// <summary>
        /// A second container panel, which gives the items placed in it their own block in the
        /// layout.
        /// </summary>
        private Telerik.Reporting.Panel panel1;
        /// <summary>
        /// A second table, apart from table1, so each can lay out and repeat its own rows.
        /// </summary>
        private Telerik.Reporting.Table table2;
        private Telerik.Reporting.TextBox textBox3;
        private Telerik.Reporting.TextBox textBox7;
        private Telerik.Reporting.TextBox textBox13;
        private Telerik.Reporting.TextBox textBox11;
        private Telerik.Reporting.TextBox textBox52;
        private Telerik.Reporting.TextBox textBox47;
        private Telerik.Reporting.TextBox textBox50;
        private Telerik.Reporting.TextBox textBox49;
        private Telerik.Reporting.TextBox textBox43;
        private Telerik.Reporting.TextBox textBox53;
        private Telerik.Reporting.TextBox textBox66;
        private Telerik.Reporting.TextBox textBox67;
        private Telerik.Reporting.TextBox textBox24;
        private Telerik.Reporting.TextBox textBox23;
        private Telerik.Reporting.TextBox textBox18;
        private Telerik.Reporting.TextBox textBox17;
        private Telerik.Reporting.TextBox textBox30;
        private Telerik.Reporting.TextBox textBox29;
        private Telerik.Reporting.TextBox textBox36;
        private Telerik.Reporting.TextBox textBox35;
        private Telerik.Reporting.TextBox textBox42;
        private Telerik.Reporting.TextBox textBox41;
        private Telerik.Reporting.TextBox textBox51;
        private Telerik.Reporting.TextBox textBox48;
        private Telerik.Reporting.TextBox textBox58;
        private Telerik.Reporting.TextBox textBox57;
        private Telerik.Reporting.TextBox textBox64;
        private Telerik.Reporting.TextBox textBox72;
        private Telerik.Reporting.TextBox textBox78;
        private Telerik.Reporting.TextBox textBox77;
        private Telerik.Reporting.TextBox textBox76;
        private Telerik.Reporting.TextBox textBox91;
        private Telerik.Reporting.TextBox textBox74;
        private Telerik.Reporting.TextBox textBox73;
        private Telerik.Reporting.TextBox textBox82;
        private Telerik.Reporting.TextBox textBox81;
        private Telerik.Reporting.TextBox textBox88;
        private Telerik.Reporting.TextBox textBox97;
        private Telerik.Reporting.TextBox textBox94;
        private Telerik.Reporting.TextBox textBox103;
        private Telerik.Reporting.TextBox textBox100;
        private Telerik.Reporting.TextBox textBox109;
        private Telerik.Reporting.TextBox textBox106;
        private Telerik.Reporting.TextBox textBox121;
        private Telerik.Reporting.TextBox textBox118;
        private Telerik.Reporting.TextBox textBox117;
        private Telerik.Reporting.TextBox textBox112;
        private Telerik.Reporting.TextBox textBox111;
        private Telerik.Reporting.TextBox textBox5;
        private Telerik.Reporting.TextBox textBox4;
        private Telerik.Reporting.TextBox textBox8;
        private Telerik.Reporting.TextBox textBox6;
        private Telerik.Reporting.TextBox textBox22;
        private Telerik.Reporting.TextBox textBox21;
        private Telerik.Reporting.TextBox textBox92;
        private Telerik.Reporting.TextBox textBox87;
        private Telerik.Reporting.TextBox textBox10;
        private Telerik.Reporting.TextBox textBox9;
        private Telerik.Reporting.TextBox textBox28;
        private Telerik.Reporting.TextBox textBox27;
        private Telerik.Reporting.TextBox textBox34;
        private Telerik.Reporting.TextBox textBox33;
        private Telerik.Reporting.TextBox textBox40;
        private Telerik.Reporting.TextBox textBoxNotApproved;
        private Telerik.Reporting.TextBox textBox68;
        private Telerik.Reporting.TextBox textBox69;
        private Telerik.Reporting.TextBox textBox136;
        private Telerik.Reporting.TextBox textBox137;
        private Telerik.Reporting.TextBox textBox39;
        private Telerik.Reporting.TextBox textBox45;
        private Telerik.Reporting.TextBox textBox14;
        private Telerik.Reporting.TextBox textBox46;
        private Telerik.Reporting.TextBox textBox15;
        private Telerik.Reporting.TextBox textBox55;
        private Telerik.Reporting.TextBox textBox25;
        private Telerik.Reporting.TextBox textBox56;
        private Telerik.Reporting.TextBox textBox95;
        private Telerik.Reporting.TextBox textBox61;
        private Telerik.Reporting.TextBox textBox19;
        private Telerik.Reporting.TextBox textBox62;
        private Telerik.Reporting.TextBox textBox31;
        private Telerik.Reporting.TextBox textBox63;
        private Telerik.Reporting.TextBox textBox37;
        private Telerik.Reporting.TextBox textBox59;
        private Telerik.Reporting.TextBox textBox65;
        private Telerik.Reporting.TextBox textBox70;
        private Telerik.Reporting.TextBox textBox71;
        private Telerik.Reporting.TextBox textBox75;
        private Telerik.Reporting.TextBox textBox79;
        private Telerik.Reporting.TextBox textBox80;
        private Telerik.Reporting.TextBox textBox83;
        private Telerik.Reporting.TextBox textBox85;
        private Telerik.Reporting.TextBox textBox86;
        private Telerik.Reporting.TextBox textBox89;
        private Telerik.Reporting.TextBox textBox93;
        /// <summary>
        /// SetValue never assigns this picture box. Because the field is public, its image has to
        /// be supplied from outside, for example by the code that creates the report.
        /// </summary>
        public Telerik.Reporting.PictureBox pictureBoxPersonalImage;
        private Telerik.Reporting.TextBox textBox12;
        private Telerik.Reporting.TextBox textBox16;
        private Telerik.Reporting.TextBox textBox20;
        private Telerik.Reporting.TextBox textBox26;
        private Telerik.Reporting.TextBox textBox32;
        private Telerik.Reporting.TextBox textBox38;
        private Telerik.Reporting.TextBox textBox44;
        private Telerik.Reporting.TextBox textBox54;
        private Telerik.Reporting.TextBox textBox84;
        private Telerik.Reporting.TextBox textBox60;
        private Telerik.Reporting.TextBox textBox90;
        private Telerik.Reporting.TextBox textBox96;
        private Telerik.Reporting.TextBox textBox102;
        private Telerik.Reporting.TextBox textBox107;
        private Telerik.Reporting.TextBox textBox101;
        private Telerik.Reporting.TextBox textBox98;
        private Telerik.Reporting.TextBox textBox99;
        private Telerik.Reporting.TextBox textBox105;
        private Telerik.Reporting.TextBox textBox113;
        private Telerik.Reporting.TextBox textBox114;
        private Telerik.Reporting.TextBox textBox108;
        private Telerik.Reporting.TextBox textBox110;
        private Telerik.Reporting.TextBox textBox104;
        private Telerik.Reporting.TextBox textBox115;
        private Telerik.Reporting.TextBox textBox116;

        /// <summary>
        /// Loads the logo; the constructor calls it after the designer-generated
        /// InitializeComponent.
        /// </summary>
        private void SetValue()
        {
            // Reads the logo image from the generated Resources class and assigns it directly as
            // the picture box's Value; a Telerik PictureBox also accepts a path or expression
            // there, but an image object is drawn as given. The field must already refer to a
            // created PictureBox when this runs, or the assignment throws a
            // NullReferenceException.
            this.pictureBoxLogoValrolor.Value = global::Salary.Properties.Resources.ValrolorLogo;
        }
    }
}
