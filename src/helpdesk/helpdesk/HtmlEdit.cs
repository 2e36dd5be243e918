/*
 * User control that wraps a single TextBox named content. It exposes the box's width and height as
 * pixel numbers and its text as a string. Setters always apply pixel units. Getters return only
 * the numeric part of the stored Unit, whatever its unit type, so a width declared in markup in
 * another unit reads back as that bare number.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

namespace helpdesk.helpdesk
{
    public partial class HtmlEdit : System.Web.UI.UserControl
    {
        private void Page_Load(object sender, EventArgs e)
        {

        }
        public double Width
        {
            get
            {
                return (double)content.Width.Value;
            }
            set
            {
                System.Web.UI.WebControls.Unit unit_width = new System.Web.UI.WebControls.Unit(value, System.Web.UI.WebControls.UnitType.Pixel);
                content.Width = unit_width;
            }
        }
        public double Height
        {
            get
            {
                return (double)content.Height.Value;
            }
            set
            {
                System.Web.UI.WebControls.Unit unit_Height = new System.Web.UI.WebControls.Unit(value, System.Web.UI.WebControls.UnitType.Pixel);
                content.Height = unit_Height;
            }
        }
        public string Text
        {
            set
            {
                content.Text = value;
            }
            get
            {
                return content.Text;
            }
        }

    }
}
