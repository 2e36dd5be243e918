namespace Salary.Reports
{
    using Telerik.Reporting;
    using Telerik.Reporting.Drawing;

    public partial class SalaryFish1405 : Telerik.Reporting.Report
    {
        public SalaryFish1405()
        {
            //
            // Required for telerik Reporting designer support
            //
            this.InitializeComponent();

            // Runs after InitializeComponent, so every report item already exists.
            this.SetValue();
        }

        /// <summary>
        /// Net pay subtracts KasrHezar, (Additions − Deductions) % 1000, rounding down to whole
        /// thousands: 10,345,678 becomes 10,345,000.
        /// </summary>
        private void InitializeComponent()
        {
            TableGroup tableGroup = new TableGroup();
            TableGroup group3 = new TableGroup();
            TableGroup tableGroup1 = new TableGroup();
            TableGroup tableGroup2 = new TableGroup();
            TableGroup group4 = new TableGroup();
            TableGroup group = new TableGroup();
            TableGroup group2 = new TableGroup();
            TableGroup group27 = new TableGroup();
            TableGroup group26 = new TableGroup();
            TableGroup group1 = new TableGroup();
            TableGroup group29 = new TableGroup();
            TableGroup group28 = new TableGroup();
            TableGroup detailTableGroup = new TableGroup();
            TableGroup group5 = new TableGroup();
            TableGroup group6 = new TableGroup();
            TableGroup group8 = new TableGroup();
            TableGroup group19 = new TableGroup();
            TableGroup group7 = new TableGroup();
            TableGroup group9 = new TableGroup();
            TableGroup group10 = new TableGroup();
            TableGroup group11 = new TableGroup();
            TableGroup group12 = new TableGroup();
            TableGroup group13 = new TableGroup();
            TableGroup group14 = new TableGroup();
            TableGroup group15 = new TableGroup();
            TableGroup group16 = new TableGroup();
            TableGroup group17 = new TableGroup();
            TableGroup group18 = new TableGroup();
            TableGroup group23 = new TableGroup();
            TableGroup group20 = new TableGroup();
            TableGroup group21 = new TableGroup();
            TableGroup group22 = new TableGroup();
            TableGroup group30 = new TableGroup();
            TableGroup group24 = new TableGroup();
            TableGroup group25 = new TableGroup();
            ReportParameter reportParameter1 = new ReportParameter();
            ReportParameter reportParameter2 = new ReportParameter();
            ReportParameter reportParameter3 = new ReportParameter();
            ReportParameter reportParameter4 = new ReportParameter();
            StyleRule styleRule1 = new StyleRule();
            StyleRule styleRule2 = new StyleRule();
            StyleRule styleRule3 = new StyleRule();
            this.textBox3 = new TextBox();
            this.textBox7 = new TextBox();
            this.textBox13 = new TextBox();
            this.textBox11 = new TextBox();
            this.detail = new DetailSection();
            this.panel5 = new Panel();
            this.textBox1 = new TextBox();
            this.textBox2 = new TextBox();
            this.pictureBoxLogoValrolor = new PictureBox();
            this.panel1 = new Panel();
            this.table2 = new Table();
            this.textBox52 = new TextBox();
            this.textBox47 = new TextBox();
            this.textBox50 = new TextBox();
            this.textBox49 = new TextBox();
            this.textBox43 = new TextBox();
            this.textBox53 = new TextBox();
            this.textBox66 = new TextBox();
            this.textBox67 = new TextBox();
            this.textBox24 = new TextBox();
            this.textBox23 = new TextBox();
            this.textBox18 = new TextBox();
            this.textBox17 = new TextBox();
            this.textBox30 = new TextBox();
            this.textBox29 = new TextBox();
            this.textBox36 = new TextBox();
            this.textBox35 = new TextBox();
            this.textBox42 = new TextBox();
            this.textBox41 = new TextBox();
            this.textBox51 = new TextBox();
            this.textBox48 = new TextBox();
            this.textBox58 = new TextBox();
            this.textBox57 = new TextBox();
            this.textBox64 = new TextBox();
            this.textBox72 = new TextBox();
            this.textBox78 = new TextBox();
            this.textBox77 = new TextBox();
            this.textBox91 = new TextBox();
            this.textBox74 = new TextBox();
            this.textBox73 = new TextBox();
            this.textBox82 = new TextBox();
            this.textBox81 = new TextBox();
            this.textBox88 = new TextBox();
            this.textBox97 = new TextBox();
            this.textBox94 = new TextBox();
            this.textBox103 = new TextBox();
            this.textBox100 = new TextBox();
            this.textBox109 = new TextBox();
            this.textBox106 = new TextBox();
            this.textBox121 = new TextBox();
            this.textBox118 = new TextBox();
            this.textBox117 = new TextBox();
            this.textBox112 = new TextBox();
            this.textBox111 = new TextBox();
            this.textBox5 = new TextBox();
            this.textBox4 = new TextBox();
            this.textBox8 = new TextBox();
            this.textBox6 = new TextBox();
            this.textBox22 = new TextBox();
            this.textBox21 = new TextBox();
            this.textBox92 = new TextBox();
            this.textBox87 = new TextBox();
            this.textBox10 = new TextBox();
            this.textBox9 = new TextBox();
            this.textBox28 = new TextBox();
            this.textBox27 = new TextBox();
            this.textBox34 = new TextBox();
            this.textBox33 = new TextBox();
            this.textBox40 = new TextBox();
            this.textBoxNotApproved = new TextBox();
            this.textBox68 = new TextBox();
            this.textBox69 = new TextBox();
            this.textBox136 = new TextBox();
            this.textBox137 = new TextBox();
            this.textBox39 = new TextBox();
            this.textBox45 = new TextBox();
            this.textBox14 = new TextBox();
            this.textBox46 = new TextBox();
            this.textBox15 = new TextBox();
            this.textBox55 = new TextBox();
            this.textBox25 = new TextBox();
            this.textBox56 = new TextBox();
            this.textBox95 = new TextBox();
            this.textBox61 = new TextBox();
            this.textBox19 = new TextBox();
            this.textBox62 = new TextBox();
            this.textBox31 = new TextBox();
            this.textBox63 = new TextBox();
            this.textBox37 = new TextBox();
            this.textBox59 = new TextBox();
            this.textBox65 = new TextBox();
            this.textBox70 = new TextBox();
            this.textBox71 = new TextBox();
            this.textBox75 = new TextBox();
            this.textBox79 = new TextBox();
            this.textBox80 = new TextBox();
            this.textBox83 = new TextBox();
            this.textBox85 = new TextBox();
            this.textBox86 = new TextBox();
            this.textBox89 = new TextBox();
            this.textBox93 = new TextBox();
            this.pictureBoxPersonalImage = new PictureBox();
            this.textBox12 = new TextBox();
            this.textBox16 = new TextBox();
            this.textBox20 = new TextBox();
            this.textBox26 = new TextBox();
            this.textBox32 = new TextBox();
            this.textBox38 = new TextBox();
            this.textBox44 = new TextBox();
            this.textBox76 = new TextBox();
            this.textBox54 = new TextBox();
            this.textBox84 = new TextBox();
            this.textBox60 = new TextBox();
            this.textBox90 = new TextBox();
            this.textBox96 = new TextBox();
            this.textBox102 = new TextBox();
            this.textBox107 = new TextBox();
            this.textBox101 = new TextBox();
            this.textBox98 = new TextBox();
            this.textBox99 = new TextBox();
            this.textBox105 = new TextBox();
            this.textBox113 = new TextBox();
            this.textBox114 = new TextBox();
            this.textBox108 = new TextBox();
            this.textBox110 = new TextBox();
            this.textBox104 = new TextBox();
            this.textBox115 = new TextBox();
            this.sqlDataSource1 = new SqlDataSource();
            this.textBox116 = new TextBox();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // textBox3
            // 
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new SizeU(Unit.Cm(5D), Unit.Cm(0.8D));
            this.textBox3.StyleName = "Header";
            this.textBox3.Value = "کسورات";
            // 
            // textBox7
            // 
            this.textBox7.Name = "textBox7";
            this.textBox7.Size = new SizeU(Unit.Cm(5D), Unit.Cm(0.8D));
            this.textBox7.StyleName = "Header";
            this.textBox7.Value = "مزایا";
            // 
            // textBox13
            // 
            this.textBox13.Name = "textBox13";
            this.textBox13.Size = new SizeU(Unit.Cm(5D), Unit.Cm(0.8D));
            this.textBox13.StyleName = "Header";
            this.textBox13.Value = "وضعیت کارکرد";
            // 
            // textBox11
            // 
            this.textBox11.Name = "textBox11";
            this.textBox11.Size = new SizeU(Unit.Cm(5D), Unit.Cm(0.8D));
            this.textBox11.StyleName = "Header";
            this.textBox11.Value = "مشخصات پرسنلی";
            // 
            // detail
            // 
            this.detail.Height = Unit.Cm(29.032D);
            this.detail.Items.AddRange(new ReportItemBase[] {
            this.panel5,
            this.panel1,
            this.textBox116});
            this.detail.Name = "detail";
            // 
            // panel5
            // 
            this.panel5.Docking = DockingStyle.Top;
            this.panel5.Items.AddRange(new ReportItemBase[] {
            this.textBox1,
            this.textBox2,
            this.pictureBoxLogoValrolor});
            this.panel5.KeepTogether = false;
            this.panel5.Location = new PointU(Unit.Cm(0D), Unit.Cm(0D));
            this.panel5.Name = "panel5";
            this.panel5.Size = new SizeU(Unit.Cm(20D), Unit.Cm(1.9D));
            this.panel5.Style.BorderStyle.Default = BorderType.Solid;
            this.panel5.Style.BorderWidth.Default = Unit.Point(1D);
            // 
            // textBox1
            // 
            this.textBox1.CanGrow = false;
            this.textBox1.KeepTogether = false;
            this.textBox1.Location = new PointU(Unit.Cm(0.214D), Unit.Cm(0.3D));
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new SizeU(Unit.Cm(19.57D), Unit.Cm(0.8D));
            this.textBox1.Style.Font.Bold = true;
            this.textBox1.Style.Font.Name = "IRANSansX";
            this.textBox1.Style.Font.Size = Unit.Point(13D);
            this.textBox1.Style.TextAlign = HorizontalAlign.Center;
            this.textBox1.StyleName = "style1";
            this.textBox1.Value = "= Format(\"{0} {1}\", \"فیش حقوقی\", Parameters.CompanyName.Value)";
            // 
            // textBox2
            // 
            this.textBox2.CanGrow = false;
            this.textBox2.KeepTogether = false;
            this.textBox2.Location = new PointU(Unit.Cm(0.214D), Unit.Cm(1D));
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new SizeU(Unit.Cm(19.571D), Unit.Cm(0.8D));
            this.textBox2.Style.Font.Bold = true;
            this.textBox2.Style.Font.Name = "IRANSansX";
            this.textBox2.Style.Font.Size = Unit.Point(13D);
            this.textBox2.Style.TextAlign = HorizontalAlign.Center;
            this.textBox2.Value = "= Salary.Classes.DatabaseOperator.ConvertNumbersToPersian(Fields.MonthName + \" ماه \" + Fields.Year)";
            // 
            // pictureBoxLogoValrolor
            // 
            this.pictureBoxLogoValrolor.Location = new PointU(Unit.Cm(0.514D), Unit.Cm(0.1D));
            this.pictureBoxLogoValrolor.MimeType = "image/png";
            this.pictureBoxLogoValrolor.Name = "pictureBoxLogoValrolor";
            this.pictureBoxLogoValrolor.Size = new SizeU(Unit.Cm(1.7D), Unit.Cm(1.7D));
            this.pictureBoxLogoValrolor.Sizing = ImageSizeMode.ScaleProportional;
            // 
            // panel1
            // 
            this.panel1.Docking = DockingStyle.Top;
            this.panel1.Items.AddRange(new ReportItemBase[] {
            this.table2});
            this.panel1.KeepTogether = false;
            this.panel1.Location = new PointU(Unit.Cm(0D), Unit.Cm(1.9D));
            this.panel1.Name = "panel1";
            this.panel1.Size = new SizeU(Unit.Cm(20D), Unit.Cm(14.385D));
            this.panel1.Style.BorderStyle.Default = BorderType.Solid;
            this.panel1.Style.BorderWidth.Default = Unit.Point(1D);
            // 
            // table2
            // 
            this.table2.Body.Columns.Add(new TableBodyColumn(Unit.Cm(2.5D)));
            this.table2.Body.Columns.Add(new TableBodyColumn(Unit.Cm(2.5D)));
            this.table2.Body.Columns.Add(new TableBodyColumn(Unit.Cm(2.5D)));
            this.table2.Body.Columns.Add(new TableBodyColumn(Unit.Cm(2.5D)));
            this.table2.Body.Columns.Add(new TableBodyColumn(Unit.Cm(1.3D)));
            this.table2.Body.Columns.Add(new TableBodyColumn(Unit.Cm(3.7D)));
            this.table2.Body.Columns.Add(new TableBodyColumn(Unit.Cm(2.5D)));
            this.table2.Body.Columns.Add(new TableBodyColumn(Unit.Cm(2.5D)));
            this.table2.Body.Rows.Add(new TableBodyRow(Unit.Cm(0.6D)));
            this.table2.Body.Rows.Add(new TableBodyRow(Unit.Cm(0.6D)));
            this.table2.Body.Rows.Add(new TableBodyRow(Unit.Cm(0.6D)));
            this.table2.Body.Rows.Add(new TableBodyRow(Unit.Cm(0.6D)));
            this.table2.Body.Rows.Add(new TableBodyRow(Unit.Cm(0.6D)));
            this.table2.Body.Rows.Add(new TableBodyRow(Unit.Cm(0.6D)));
            this.table2.Body.Rows.Add(new TableBodyRow(Unit.Cm(0.6D)));
            this.table2.Body.Rows.Add(new TableBodyRow(Unit.Cm(0.6D)));
            this.table2.Body.Rows.Add(new TableBodyRow(Unit.Cm(0.6D)));
            this.table2.Body.Rows.Add(new TableBodyRow(Unit.Cm(0.6D)));
            this.table2.Body.Rows.Add(new TableBodyRow(Unit.Cm(0.6D)));
            this.table2.Body.Rows.Add(new TableBodyRow(Unit.Cm(0.6D)));
            this.table2.Body.Rows.Add(new TableBodyRow(Unit.Cm(0.6D)));
            this.table2.Body.Rows.Add(new TableBodyRow(Unit.Cm(0.6D)));
            this.table2.Body.Rows.Add(new TableBodyRow(Unit.Cm(0.6D)));
            this.table2.Body.Rows.Add(new TableBodyRow(Unit.Cm(0.6D)));
            this.table2.Body.Rows.Add(new TableBodyRow(Unit.Cm(0.6D)));
            this.table2.Body.Rows.Add(new TableBodyRow(Unit.Cm(0.6D)));
            this.table2.Body.Rows.Add(new TableBodyRow(Unit.Cm(0.6D)));
            this.table2.Body.Rows.Add(new TableBodyRow(Unit.Cm(0.6D)));
            this.table2.Body.Rows.Add(new TableBodyRow(Unit.Cm(0.7D)));
            this.table2.Body.Rows.Add(new TableBodyRow(Unit.Cm(0.7D)));
            this.table2.Body.SetCellContent(0, 3, this.textBox52);
            this.table2.Body.SetCellContent(0, 2, this.textBox47);
            this.table2.Body.SetCellContent(1, 3, this.textBox50);
            this.table2.Body.SetCellContent(1, 2, this.textBox49);
            this.table2.Body.SetCellContent(7, 4, this.textBox43);
            this.table2.Body.SetCellContent(8, 4, this.textBox53);
            this.table2.Body.SetCellContent(10, 6, this.textBox66);
            this.table2.Body.SetCellContent(2, 3, this.textBox67);
            this.table2.Body.SetCellContent(2, 2, this.textBox24);
            this.table2.Body.SetCellContent(4, 3, this.textBox23);
            this.table2.Body.SetCellContent(4, 2, this.textBox18);
            this.table2.Body.SetCellContent(5, 3, this.textBox17);
            this.table2.Body.SetCellContent(5, 2, this.textBox30);
            this.table2.Body.SetCellContent(6, 3, this.textBox29);
            this.table2.Body.SetCellContent(6, 2, this.textBox36);
            this.table2.Body.SetCellContent(7, 3, this.textBox35);
            this.table2.Body.SetCellContent(7, 2, this.textBox42);
            this.table2.Body.SetCellContent(8, 3, this.textBox41);
            this.table2.Body.SetCellContent(8, 2, this.textBox51);
            this.table2.Body.SetCellContent(9, 3, this.textBox48);
            this.table2.Body.SetCellContent(9, 2, this.textBox58);
            this.table2.Body.SetCellContent(10, 3, this.textBox57);
            this.table2.Body.SetCellContent(10, 2, this.textBox64);
            this.table2.Body.SetCellContent(11, 6, this.textBox72);
            this.table2.Body.SetCellContent(11, 3, this.textBox78);
            this.table2.Body.SetCellContent(11, 2, this.textBox77);
            this.table2.Body.SetCellContent(12, 3, this.textBox91);
            this.table2.Body.SetCellContent(12, 2, this.textBox74);
            this.table2.Body.SetCellContent(13, 3, this.textBox73);
            this.table2.Body.SetCellContent(13, 2, this.textBox82);
            this.table2.Body.SetCellContent(14, 3, this.textBox81);
            this.table2.Body.SetCellContent(14, 2, this.textBox88);
            this.table2.Body.SetCellContent(3, 3, this.textBox97);
            this.table2.Body.SetCellContent(3, 2, this.textBox94);
            this.table2.Body.SetCellContent(16, 3, this.textBox103);
            this.table2.Body.SetCellContent(16, 2, this.textBox100);
            this.table2.Body.SetCellContent(17, 3, this.textBox109);
            this.table2.Body.SetCellContent(17, 2, this.textBox106);
            this.table2.Body.SetCellContent(15, 3, this.textBox121);
            this.table2.Body.SetCellContent(15, 2, this.textBox118);
            this.table2.Body.SetCellContent(18, 3, this.textBox117);
            this.table2.Body.SetCellContent(18, 2, this.textBox112);
            this.table2.Body.SetCellContent(0, 1, this.textBox111);
            this.table2.Body.SetCellContent(0, 0, this.textBox5);
            this.table2.Body.SetCellContent(1, 1, this.textBox4);
            this.table2.Body.SetCellContent(1, 0, this.textBox8);
            this.table2.Body.SetCellContent(2, 1, this.textBox6);
            this.table2.Body.SetCellContent(2, 0, this.textBox22);
            this.table2.Body.SetCellContent(3, 1, this.textBox21);
            this.table2.Body.SetCellContent(3, 0, this.textBox92);
            this.table2.Body.SetCellContent(4, 1, this.textBox87);
            this.table2.Body.SetCellContent(4, 0, this.textBox10);
            this.table2.Body.SetCellContent(5, 1, this.textBox9);
            this.table2.Body.SetCellContent(5, 0, this.textBox28);
            this.table2.Body.SetCellContent(6, 1, this.textBox27);
            this.table2.Body.SetCellContent(6, 0, this.textBox34);
            this.table2.Body.SetCellContent(7, 1, this.textBox33);
            this.table2.Body.SetCellContent(7, 0, this.textBox40);
            this.table2.Body.SetCellContent(8, 0, this.textBoxNotApproved, 11, 2);
            this.table2.Body.SetCellContent(7, 5, this.textBox68);
            this.table2.Body.SetCellContent(8, 5, this.textBox69);
            this.table2.Body.SetCellContent(10, 7, this.textBox136);
            this.table2.Body.SetCellContent(11, 7, this.textBox137);
            this.table2.Body.SetCellContent(0, 5, this.textBox39);
            this.table2.Body.SetCellContent(0, 4, this.textBox45);
            this.table2.Body.SetCellContent(1, 5, this.textBox14);
            this.table2.Body.SetCellContent(1, 4, this.textBox46);
            this.table2.Body.SetCellContent(2, 5, this.textBox15);
            this.table2.Body.SetCellContent(2, 4, this.textBox55);
            this.table2.Body.SetCellContent(3, 5, this.textBox25);
            this.table2.Body.SetCellContent(3, 4, this.textBox56);
            this.table2.Body.SetCellContent(4, 5, this.textBox95);
            this.table2.Body.SetCellContent(4, 4, this.textBox61);
            this.table2.Body.SetCellContent(5, 5, this.textBox19);
            this.table2.Body.SetCellContent(5, 4, this.textBox62);
            this.table2.Body.SetCellContent(6, 5, this.textBox31);
            this.table2.Body.SetCellContent(6, 4, this.textBox63);
            this.table2.Body.SetCellContent(9, 4, this.textBox37, 2, 2);
            this.table2.Body.SetCellContent(11, 4, this.textBox59, 1, 2);
            this.table2.Body.SetCellContent(12, 5, this.textBox65);
            this.table2.Body.SetCellContent(13, 5, this.textBox70);
            this.table2.Body.SetCellContent(12, 4, this.textBox71);
            this.table2.Body.SetCellContent(13, 4, this.textBox75);
            this.table2.Body.SetCellContent(14, 5, this.textBox79);
            this.table2.Body.SetCellContent(14, 4, this.textBox80);
            this.table2.Body.SetCellContent(15, 4, this.textBox83, 1, 2);
            this.table2.Body.SetCellContent(16, 5, this.textBox85);
            this.table2.Body.SetCellContent(16, 4, this.textBox86);
            this.table2.Body.SetCellContent(17, 5, this.textBox89);
            this.table2.Body.SetCellContent(17, 4, this.textBox93);
            this.table2.Body.SetCellContent(0, 6, this.pictureBoxPersonalImage, 6, 2);
            this.table2.Body.SetCellContent(6, 6, this.textBox12, 1, 2);
            this.table2.Body.SetCellContent(7, 7, this.textBox16);
            this.table2.Body.SetCellContent(7, 6, this.textBox20);
            this.table2.Body.SetCellContent(8, 7, this.textBox26);
            this.table2.Body.SetCellContent(8, 6, this.textBox32);
            this.table2.Body.SetCellContent(9, 7, this.textBox38);
            this.table2.Body.SetCellContent(9, 6, this.textBox44);
            this.table2.Body.SetCellContent(12, 6, this.textBox76, 2, 2);
            this.table2.Body.SetCellContent(14, 7, this.textBox54);
            this.table2.Body.SetCellContent(14, 6, this.textBox84);
            this.table2.Body.SetCellContent(15, 6, this.textBox60);
            this.table2.Body.SetCellContent(15, 7, this.textBox90);
            this.table2.Body.SetCellContent(16, 7, this.textBox96);
            this.table2.Body.SetCellContent(16, 6, this.textBox102);
            this.table2.Body.SetCellContent(17, 7, this.textBox107);
            this.table2.Body.SetCellContent(17, 6, this.textBox101);
            this.table2.Body.SetCellContent(18, 4, this.textBox98, 2, 4);
            this.table2.Body.SetCellContent(19, 3, this.textBox99);
            this.table2.Body.SetCellContent(19, 2, this.textBox105);
            this.table2.Body.SetCellContent(19, 1, this.textBox113);
            this.table2.Body.SetCellContent(19, 0, this.textBox114);
            this.table2.Body.SetCellContent(20, 2, this.textBox108, 1, 2);
            this.table2.Body.SetCellContent(20, 0, this.textBox110, 1, 2);
            this.table2.Body.SetCellContent(21, 0, this.textBox104, 1, 4);
            this.table2.Body.SetCellContent(20, 4, this.textBox115, 2, 4);
            group3.Name = "group3";
            tableGroup1.Name = "tableGroup1";
            tableGroup.ChildGroups.Add(group3);
            tableGroup.ChildGroups.Add(tableGroup1);
            tableGroup.Name = "tableGroup";
            tableGroup.ReportItem = this.textBox3;
            group4.Name = "group4";
            group.Name = "group";
            tableGroup2.ChildGroups.Add(group4);
            tableGroup2.ChildGroups.Add(group);
            tableGroup2.Name = "tableGroup2";
            tableGroup2.ReportItem = this.textBox7;
            group27.Name = "group27";
            group26.Name = "group26";
            group2.ChildGroups.Add(group27);
            group2.ChildGroups.Add(group26);
            group2.Name = "group2";
            group2.ReportItem = this.textBox13;
            group29.Name = "group29";
            group28.Name = "group28";
            group1.ChildGroups.Add(group29);
            group1.ChildGroups.Add(group28);
            group1.Name = "group1";
            group1.ReportItem = this.textBox11;
            this.table2.ColumnGroups.Add(tableGroup);
            this.table2.ColumnGroups.Add(tableGroup2);
            this.table2.ColumnGroups.Add(group2);
            this.table2.ColumnGroups.Add(group1);
            this.table2.DataSource = this.sqlDataSource1;
            this.table2.Items.AddRange(new ReportItemBase[] {
            this.textBox5,
            this.textBox111,
            this.textBox47,
            this.textBox52,
            this.textBox45,
            this.textBox39,
            this.pictureBoxPersonalImage,
            this.textBox8,
            this.textBox4,
            this.textBox49,
            this.textBox50,
            this.textBox46,
            this.textBox14,
            this.textBox22,
            this.textBox6,
            this.textBox24,
            this.textBox67,
            this.textBox55,
            this.textBox15,
            this.textBox92,
            this.textBox21,
            this.textBox94,
            this.textBox97,
            this.textBox56,
            this.textBox25,
            this.textBox10,
            this.textBox87,
            this.textBox18,
            this.textBox23,
            this.textBox61,
            this.textBox95,
            this.textBox28,
            this.textBox9,
            this.textBox30,
            this.textBox17,
            this.textBox62,
            this.textBox19,
            this.textBox34,
            this.textBox27,
            this.textBox36,
            this.textBox29,
            this.textBox63,
            this.textBox31,
            this.textBox12,
            this.textBox40,
            this.textBox33,
            this.textBox42,
            this.textBox35,
            this.textBox43,
            this.textBox68,
            this.textBox20,
            this.textBox16,
            this.textBoxNotApproved,
            this.textBox51,
            this.textBox41,
            this.textBox53,
            this.textBox69,
            this.textBox32,
            this.textBox26,
            this.textBox58,
            this.textBox48,
            this.textBox37,
            this.textBox44,
            this.textBox38,
            this.textBox64,
            this.textBox57,
            this.textBox66,
            this.textBox136,
            this.textBox77,
            this.textBox78,
            this.textBox59,
            this.textBox72,
            this.textBox137,
            this.textBox74,
            this.textBox91,
            this.textBox71,
            this.textBox65,
            this.textBox76,
            this.textBox82,
            this.textBox73,
            this.textBox75,
            this.textBox70,
            this.textBox88,
            this.textBox81,
            this.textBox80,
            this.textBox79,
            this.textBox84,
            this.textBox54,
            this.textBox118,
            this.textBox121,
            this.textBox83,
            this.textBox60,
            this.textBox90,
            this.textBox100,
            this.textBox103,
            this.textBox86,
            this.textBox85,
            this.textBox102,
            this.textBox96,
            this.textBox106,
            this.textBox109,
            this.textBox93,
            this.textBox89,
            this.textBox101,
            this.textBox107,
            this.textBox112,
            this.textBox117,
            this.textBox98,
            this.textBox114,
            this.textBox113,
            this.textBox105,
            this.textBox99,
            this.textBox110,
            this.textBox108,
            this.textBox115,
            this.textBox104,
            this.textBox3,
            this.textBox7,
            this.textBox13,
            this.textBox11});
            this.table2.Location = new PointU(Unit.Cm(0D), Unit.Cm(0D));
            this.table2.Name = "table2";
            group5.Name = "group5";
            group6.Name = "group6";
            group8.Name = "group8";
            group19.Name = "group19";
            group7.Name = "group7";
            group9.Name = "group9";
            group10.Name = "group10";
            group11.Name = "group11";
            group12.Name = "group12";
            group13.Name = "group13";
            group14.Name = "group14";
            group15.Name = "group15";
            group16.Name = "group16";
            group17.Name = "group17";
            group18.Name = "group18";
            group23.Name = "group23";
            group20.Name = "group20";
            group21.Name = "group21";
            group22.Name = "group22";
            group30.Name = "group30";
            group24.Name = "group24";
            group25.Name = "group25";
            detailTableGroup.ChildGroups.Add(group5);
            detailTableGroup.ChildGroups.Add(group6);
            detailTableGroup.ChildGroups.Add(group8);
            detailTableGroup.ChildGroups.Add(group19);
            detailTableGroup.ChildGroups.Add(group7);
            detailTableGroup.ChildGroups.Add(group9);
            detailTableGroup.ChildGroups.Add(group10);
            detailTableGroup.ChildGroups.Add(group11);
            detailTableGroup.ChildGroups.Add(group12);
            detailTableGroup.ChildGroups.Add(group13);
            detailTableGroup.ChildGroups.Add(group14);
            detailTableGroup.ChildGroups.Add(group15);
            detailTableGroup.ChildGroups.Add(group16);
            detailTableGroup.ChildGroups.Add(group17);
            detailTableGroup.ChildGroups.Add(group18);
            detailTableGroup.ChildGroups.Add(group23);
            detailTableGroup.ChildGroups.Add(group20);
            detailTableGroup.ChildGroups.Add(group21);
            detailTableGroup.ChildGroups.Add(group22);
            detailTableGroup.ChildGroups.Add(group30);
            detailTableGroup.ChildGroups.Add(group24);
            detailTableGroup.ChildGroups.Add(group25);
            detailTableGroup.Groupings.Add(new Grouping(null));
            detailTableGroup.Name = "detailTableGroup";
            this.table2.RowGroups.Add(detailTableGroup);
            this.table2.Size = new SizeU(Unit.Cm(20D), Unit.Cm(14.2D));
            this.table2.Style.Font.Name = "IRANSansX";
            this.table2.Style.Font.Size = Unit.Point(8D);
            this.table2.Style.TextAlign = HorizontalAlign.Right;
            this.table2.Style.VerticalAlign = VerticalAlign.Middle;
            // 
            // textBox52
            // 
            this.textBox52.Name = "textBox52";
            this.textBox52.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox52.Style.BorderStyle.Right = BorderType.Dashed;
            this.textBox52.Style.Font.Name = "IRANSansX";
            this.textBox52.Style.Font.Size = Unit.Point(8D);
            this.textBox52.Style.TextAlign = HorizontalAlign.Left;
            this.textBox52.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox52.StyleName = "";
            this.textBox52.Value = "حقوق ماهیانه :";
            // 
            // textBox47
            // 
            this.textBox47.Culture = new System.Globalization.CultureInfo("fa-IR");
            this.textBox47.Format = "{0:N0}";
            this.textBox47.Name = "textBox47";
            this.textBox47.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox47.Style.BorderStyle.Left = BorderType.Dashed;
            this.textBox47.Style.Font.Name = "IRANSansX";
            this.textBox47.Style.Font.Size = Unit.Point(8D);
            this.textBox47.Style.TextAlign = HorizontalAlign.Left;
            this.textBox47.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox47.StyleName = "";
            this.textBox47.Value = "= Fields.Hoghogh";
            // 
            // textBox50
            // 
            this.textBox50.Name = "textBox50";
            this.textBox50.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox50.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox50.Style.BorderStyle.Right = BorderType.Dashed;
            this.textBox50.Style.Font.Name = "IRANSansX";
            this.textBox50.Style.Font.Size = Unit.Point(8D);
            this.textBox50.Style.TextAlign = HorizontalAlign.Left;
            this.textBox50.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox50.StyleName = "";
            this.textBox50.Value = "=IIf(Fields.KarSaati = true, \"حقوق :\", \"اضافه کار :\")\r\n\r\n\r\n";
            // 
            // textBox49
            // 
            this.textBox49.Culture = new System.Globalization.CultureInfo("fa-IR");
            this.textBox49.Format = "{0:N0}";
            this.textBox49.Name = "textBox49";
            this.textBox49.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox49.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox49.Style.BorderStyle.Left = BorderType.Dashed;
            this.textBox49.Style.Font.Name = "IRANSansX";
            this.textBox49.Style.Font.Size = Unit.Point(8D);
            this.textBox49.Style.TextAlign = HorizontalAlign.Left;
            this.textBox49.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox49.StyleName = "";
            this.textBox49.Value = "= Fields.Azefekar";
            // 
            // textBox43
            // 
            this.textBox43.Name = "textBox43";
            this.textBox43.Size = new SizeU(Unit.Cm(1.3D), Unit.Cm(0.6D));
            this.textBox43.Style.BorderStyle.Left = BorderType.Dashed;
            this.textBox43.Style.TextAlign = HorizontalAlign.Left;
            this.textBox43.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox43.StyleName = "";
            // 
            // textBox53
            // 
            this.textBox53.Name = "textBox53";
            this.textBox53.Size = new SizeU(Unit.Cm(1.3D), Unit.Cm(0.6D));
            this.textBox53.Style.BorderStyle.Left = BorderType.Dashed;
            this.textBox53.Style.TextAlign = HorizontalAlign.Left;
            this.textBox53.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox53.StyleName = "";
            // 
            // textBox66
            // 
            this.textBox66.Name = "textBox66";
            this.textBox66.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox66.Style.BorderStyle.Left = BorderType.Dashed;
            this.textBox66.Style.TextAlign = HorizontalAlign.Left;
            this.textBox66.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox66.StyleName = "";
            // 
            // textBox67
            // 
            this.textBox67.Name = "textBox67";
            this.textBox67.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox67.Style.BorderStyle.Right = BorderType.Dashed;
            this.textBox67.Style.Font.Name = "IRANSansX";
            this.textBox67.Style.Font.Size = Unit.Point(8D);
            this.textBox67.Style.TextAlign = HorizontalAlign.Left;
            this.textBox67.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox67.StyleName = "";
            this.textBox67.Value = "حق ماموریت :";
            // 
            // textBox24
            // 
            this.textBox24.Culture = new System.Globalization.CultureInfo("fa-IR");
            this.textBox24.Format = "{0:N0}";
            this.textBox24.Name = "textBox24";
            this.textBox24.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox24.Style.BorderStyle.Left = BorderType.Dashed;
            this.textBox24.Style.Font.Name = "IRANSansX";
            this.textBox24.Style.Font.Size = Unit.Point(8D);
            this.textBox24.Style.TextAlign = HorizontalAlign.Left;
            this.textBox24.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox24.StyleName = "";
            this.textBox24.Value = "= Fields.Mission";
            // 
            // textBox23
            // 
            this.textBox23.Name = "textBox23";
            this.textBox23.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox23.Style.BackgroundColor = System.Drawing.Color.Empty;
            this.textBox23.Style.BorderStyle.Right = BorderType.Dashed;
            this.textBox23.Style.Font.Name = "IRANSansX";
            this.textBox23.Style.Font.Size = Unit.Point(7.5D);
            this.textBox23.Style.TextAlign = HorizontalAlign.Left;
            this.textBox23.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox23.StyleName = "";
            this.textBox23.Value = "حق فرزندان:";
            // 
            // textBox18
            // 
            this.textBox18.Culture = new System.Globalization.CultureInfo("fa-IR");
            this.textBox18.Format = "{0:N0}";
            this.textBox18.Name = "textBox18";
            this.textBox18.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox18.Style.BackgroundColor = System.Drawing.Color.Empty;
            this.textBox18.Style.BorderStyle.Left = BorderType.Dashed;
            this.textBox18.Style.Font.Name = "IRANSansX";
            this.textBox18.Style.Font.Size = Unit.Point(8D);
            this.textBox18.Style.TextAlign = HorizontalAlign.Left;
            this.textBox18.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox18.StyleName = "";
            this.textBox18.Value = "= Fields.Aelemandi";
            // 
            // textBox17
            // 
            this.textBox17.Name = "textBox17";
            this.textBox17.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox17.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox17.Style.BorderStyle.Right = BorderType.Dashed;
            this.textBox17.Style.Font.Name = "IRANSansX";
            this.textBox17.Style.Font.Size = Unit.Point(8D);
            this.textBox17.Style.TextAlign = HorizontalAlign.Left;
            this.textBox17.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox17.StyleName = "";
            this.textBox17.Value = "حق همسر:";
            // 
            // textBox30
            // 
            this.textBox30.Culture = new System.Globalization.CultureInfo("fa-IR");
            this.textBox30.Format = "{0:N0}";
            this.textBox30.Name = "textBox30";
            this.textBox30.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox30.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox30.Style.BorderStyle.Left = BorderType.Dashed;
            this.textBox30.Style.Font.Name = "IRANSansX";
            this.textBox30.Style.Font.Size = Unit.Point(8D);
            this.textBox30.Style.TextAlign = HorizontalAlign.Left;
            this.textBox30.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox30.StyleName = "";
            this.textBox30.Value = "= Fields.Spouse";
            // 
            // textBox29
            // 
            this.textBox29.Name = "textBox29";
            this.textBox29.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox29.Style.BorderStyle.Right = BorderType.Dashed;
            this.textBox29.Style.Font.Name = "IRANSansX";
            this.textBox29.Style.Font.Size = Unit.Point(8D);
            this.textBox29.Style.TextAlign = HorizontalAlign.Left;
            this.textBox29.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox29.StyleName = "";
            this.textBox29.Value = "حق مسکن :";
            // 
            // textBox36
            // 
            this.textBox36.Culture = new System.Globalization.CultureInfo("fa-IR");
            this.textBox36.Format = "{0:N0}";
            this.textBox36.Name = "textBox36";
            this.textBox36.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox36.Style.BorderStyle.Left = BorderType.Dashed;
            this.textBox36.Style.Font.Name = "IRANSansX";
            this.textBox36.Style.Font.Size = Unit.Point(8D);
            this.textBox36.Style.TextAlign = HorizontalAlign.Left;
            this.textBox36.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox36.StyleName = "";
            this.textBox36.Value = "= Fields.House";
            // 
            // textBox35
            // 
            this.textBox35.Name = "textBox35";
            this.textBox35.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox35.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox35.Style.BorderStyle.Right = BorderType.Dashed;
            this.textBox35.Style.Font.Name = "IRANSansX";
            this.textBox35.Style.Font.Size = Unit.Point(8D);
            this.textBox35.Style.TextAlign = HorizontalAlign.Left;
            this.textBox35.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox35.StyleName = "";
            this.textBox35.Value = "حق بن کارگری :";
            // 
            // textBox42
            // 
            this.textBox42.Culture = new System.Globalization.CultureInfo("fa-IR");
            this.textBox42.Format = "{0:N0}";
            this.textBox42.Name = "textBox42";
            this.textBox42.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox42.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox42.Style.BorderStyle.Left = BorderType.Dashed;
            this.textBox42.Style.Font.Name = "IRANSansX";
            this.textBox42.Style.Font.Size = Unit.Point(8D);
            this.textBox42.Style.TextAlign = HorizontalAlign.Left;
            this.textBox42.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox42.StyleName = "";
            this.textBox42.Value = "= Fields.Bon";
            // 
            // textBox41
            // 
            this.textBox41.Name = "textBox41";
            this.textBox41.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox41.Style.BorderStyle.Right = BorderType.Dashed;
            this.textBox41.Style.Font.Name = "IRANSansX";
            this.textBox41.Style.Font.Size = Unit.Point(8D);
            this.textBox41.Style.TextAlign = HorizontalAlign.Left;
            this.textBox41.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox41.StyleName = "";
            this.textBox41.Value = "سنوات :";
            // 
            // textBox51
            // 
            this.textBox51.Culture = new System.Globalization.CultureInfo("fa-IR");
            this.textBox51.Format = "{0:N0}";
            this.textBox51.Name = "textBox51";
            this.textBox51.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox51.Style.BorderStyle.Left = BorderType.Dashed;
            this.textBox51.Style.Font.Name = "IRANSansX";
            this.textBox51.Style.Font.Size = Unit.Point(8D);
            this.textBox51.Style.TextAlign = HorizontalAlign.Left;
            this.textBox51.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox51.StyleName = "";
            this.textBox51.Value = "= Fields.Sanavat";
            // 
            // textBox48
            // 
            this.textBox48.Name = "textBox48";
            this.textBox48.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox48.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox48.Style.BorderStyle.Right = BorderType.Dashed;
            this.textBox48.Style.Font.Name = "IRANSansX";
            this.textBox48.Style.Font.Size = Unit.Point(8D);
            this.textBox48.Style.TextAlign = HorizontalAlign.Left;
            this.textBox48.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox48.StyleName = "";
            this.textBox48.Value = "مزایا :";
            // 
            // textBox58
            // 
            this.textBox58.Culture = new System.Globalization.CultureInfo("fa-IR");
            this.textBox58.Format = "{0:N0}";
            this.textBox58.Name = "textBox58";
            this.textBox58.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox58.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox58.Style.BorderStyle.Left = BorderType.Dashed;
            this.textBox58.Style.Font.Name = "IRANSansX";
            this.textBox58.Style.Font.Size = Unit.Point(8D);
            this.textBox58.Style.TextAlign = HorizontalAlign.Left;
            this.textBox58.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox58.StyleName = "";
            this.textBox58.Value = "= Fields.Benefit";
            // 
            // textBox57
            // 
            this.textBox57.Name = "textBox57";
            this.textBox57.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox57.Style.BackgroundColor = System.Drawing.Color.Empty;
            this.textBox57.Style.BorderStyle.Right = BorderType.Dashed;
            this.textBox57.Style.Font.Name = "IRANSansX";
            this.textBox57.Style.Font.Size = Unit.Point(8D);
            this.textBox57.Style.TextAlign = HorizontalAlign.Left;
            this.textBox57.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox57.StyleName = "";
            this.textBox57.Value = "پاداش :";
            // 
            // textBox64
            // 
            this.textBox64.Culture = new System.Globalization.CultureInfo("fa-IR");
            this.textBox64.Format = "{0:N0}";
            this.textBox64.Name = "textBox64";
            this.textBox64.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox64.Style.BackgroundColor = System.Drawing.Color.Empty;
            this.textBox64.Style.BorderStyle.Left = BorderType.Dashed;
            this.textBox64.Style.Font.Name = "IRANSansX";
            this.textBox64.Style.Font.Size = Unit.Point(8D);
            this.textBox64.Style.TextAlign = HorizontalAlign.Left;
            this.textBox64.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox64.StyleName = "";
            this.textBox64.Value = "= Fields.Reward";
            // 
            // textBox72
            // 
            this.textBox72.Name = "textBox72";
            this.textBox72.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox72.Style.BorderStyle.Left = BorderType.Dashed;
            this.textBox72.Style.TextAlign = HorizontalAlign.Left;
            this.textBox72.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox72.StyleName = "";
            // 
            // textBox78
            // 
            this.textBox78.Name = "textBox78";
            this.textBox78.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox78.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox78.Style.BorderStyle.Right = BorderType.Dashed;
            this.textBox78.Style.Font.Name = "IRANSansX";
            this.textBox78.Style.Font.Size = Unit.Point(7.5D);
            this.textBox78.Style.TextAlign = HorizontalAlign.Left;
            this.textBox78.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox78.StyleName = "";
            this.textBox78.Value = "کارانه :";
            // 
            // textBox77
            // 
            this.textBox77.Culture = new System.Globalization.CultureInfo("fa-IR");
            this.textBox77.Format = "{0:N0}";
            this.textBox77.Name = "textBox77";
            this.textBox77.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox77.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox77.Style.BorderStyle.Left = BorderType.Dashed;
            this.textBox77.Style.Font.Name = "IRANSansX";
            this.textBox77.Style.Font.Size = Unit.Point(8D);
            this.textBox77.Style.TextAlign = HorizontalAlign.Left;
            this.textBox77.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox77.StyleName = "";
            this.textBox77.Value = "= Fields.Karaneh";
            // 
            // textBox91
            // 
            this.textBox91.Name = "textBox91";
            this.textBox91.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox91.Style.BorderStyle.Right = BorderType.Dashed;
            this.textBox91.Style.Font.Name = "IRANSansX";
            this.textBox91.Style.Font.Size = Unit.Point(8D);
            this.textBox91.Style.TextAlign = HorizontalAlign.Left;
            this.textBox91.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox91.StyleName = "";
            this.textBox91.Value = "آمد و شد :";
            // 
            // textBox74
            // 
            this.textBox74.Culture = new System.Globalization.CultureInfo("fa-IR");
            this.textBox74.Format = "{0:N0}";
            this.textBox74.Name = "textBox74";
            this.textBox74.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox74.Style.BorderStyle.Left = BorderType.Dashed;
            this.textBox74.Style.Font.Name = "IRANSansX";
            this.textBox74.Style.Font.Size = Unit.Point(8D);
            this.textBox74.Style.TextAlign = HorizontalAlign.Left;
            this.textBox74.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox74.StyleName = "";
            this.textBox74.Value = "= Fields.Transportation";
            // 
            // textBox73
            // 
            this.textBox73.Name = "textBox73";
            this.textBox73.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox73.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox73.Style.BorderStyle.Right = BorderType.Dashed;
            this.textBox73.Style.Font.Name = "IRANSansX";
            this.textBox73.Style.Font.Size = Unit.Point(8D);
            this.textBox73.Style.TextAlign = HorizontalAlign.Left;
            this.textBox73.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox73.StyleName = "";
            this.textBox73.Value = "هزینه کرد ماموریت :";
            // 
            // textBox82
            // 
            this.textBox82.Culture = new System.Globalization.CultureInfo("fa-IR");
            this.textBox82.Format = "{0:N0}";
            this.textBox82.Name = "textBox82";
            this.textBox82.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox82.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox82.Style.BorderStyle.Left = BorderType.Dashed;
            this.textBox82.Style.Font.Name = "IRANSansX";
            this.textBox82.Style.Font.Size = Unit.Point(8D);
            this.textBox82.Style.TextAlign = HorizontalAlign.Left;
            this.textBox82.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox82.StyleName = "";
            this.textBox82.Value = "= Fields.MissionCost";
            // 
            // textBox81
            // 
            this.textBox81.Name = "textBox81";
            this.textBox81.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox81.Style.BackgroundColor = System.Drawing.Color.Empty;
            this.textBox81.Style.BorderStyle.Right = BorderType.Dashed;
            this.textBox81.Style.Font.Name = "IRANSansX";
            this.textBox81.Style.Font.Size = Unit.Point(8D);
            this.textBox81.Style.TextAlign = HorizontalAlign.Left;
            this.textBox81.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox81.StyleName = "";
            this.textBox81.Value = "خودرو :";
            // 
            // textBox88
            // 
            this.textBox88.Culture = new System.Globalization.CultureInfo("fa-IR");
            this.textBox88.Format = "{0:N0}";
            this.textBox88.Name = "textBox88";
            this.textBox88.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox88.Style.BackgroundColor = System.Drawing.Color.Empty;
            this.textBox88.Style.BorderStyle.Left = BorderType.Dashed;
            this.textBox88.Style.Font.Name = "IRANSansX";
            this.textBox88.Style.Font.Size = Unit.Point(8D);
            this.textBox88.Style.TextAlign = HorizontalAlign.Left;
            this.textBox88.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox88.StyleName = "";
            this.textBox88.Value = "= Fields.Car";
            // 
            // textBox97
            // 
            this.textBox97.Name = "textBox97";
            this.textBox97.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox97.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox97.Style.BorderStyle.Right = BorderType.Dashed;
            this.textBox97.Style.Font.Name = "IRANSansX";
            this.textBox97.Style.Font.Size = Unit.Point(7.2D);
            this.textBox97.Style.TextAlign = HorizontalAlign.Left;
            this.textBox97.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox97.StyleName = "";
            this.textBox97.Value = "حق کار در روز تعطیل :";
            // 
            // textBox94
            // 
            this.textBox94.Culture = new System.Globalization.CultureInfo("fa-IR");
            this.textBox94.Format = "{0:N0}";
            this.textBox94.Name = "textBox94";
            this.textBox94.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox94.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox94.Style.BorderStyle.Left = BorderType.Dashed;
            this.textBox94.Style.Font.Name = "IRANSansX";
            this.textBox94.Style.Font.Size = Unit.Point(8D);
            this.textBox94.Style.TextAlign = HorizontalAlign.Left;
            this.textBox94.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox94.StyleName = "";
            this.textBox94.Value = "= Fields.JomeKari";
            // 
            // textBox103
            // 
            this.textBox103.Name = "textBox103";
            this.textBox103.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox103.Style.BackgroundColor = System.Drawing.Color.Empty;
            this.textBox103.Style.BorderStyle.Right = BorderType.Dashed;
            this.textBox103.Style.Font.Name = "IRANSansX";
            this.textBox103.Style.Font.Size = Unit.Point(8D);
            this.textBox103.Style.TextAlign = HorizontalAlign.Left;
            this.textBox103.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox103.StyleName = "";
            this.textBox103.Value = "عیدی :";
            // 
            // textBox100
            // 
            this.textBox100.Culture = new System.Globalization.CultureInfo("fa-IR");
            this.textBox100.Format = "{0:N0}";
            this.textBox100.Name = "textBox100";
            this.textBox100.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox100.Style.BackgroundColor = System.Drawing.Color.Empty;
            this.textBox100.Style.BorderStyle.Left = BorderType.Dashed;
            this.textBox100.Style.Font.Name = "IRANSansX";
            this.textBox100.Style.Font.Size = Unit.Point(8D);
            this.textBox100.Style.TextAlign = HorizontalAlign.Left;
            this.textBox100.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox100.StyleName = "";
            this.textBox100.Value = "= Fields.Eidy";
            // 
            // textBox109
            // 
            this.textBox109.Name = "textBox109";
            this.textBox109.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox109.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox109.Style.BorderStyle.Right = BorderType.Dashed;
            this.textBox109.Style.Font.Name = "IRANSansX";
            this.textBox109.Style.Font.Size = Unit.Point(8D);
            this.textBox109.Style.TextAlign = HorizontalAlign.Left;
            this.textBox109.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox109.StyleName = "";
            this.textBox109.Value = "خرید مرخصی :";
            // 
            // textBox106
            // 
            this.textBox106.Culture = new System.Globalization.CultureInfo("fa-IR");
            this.textBox106.Format = "{0:N0}";
            this.textBox106.Name = "textBox106";
            this.textBox106.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox106.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox106.Style.BorderStyle.Left = BorderType.Dashed;
            this.textBox106.Style.Font.Name = "IRANSansX";
            this.textBox106.Style.Font.Size = Unit.Point(8D);
            this.textBox106.Style.TextAlign = HorizontalAlign.Left;
            this.textBox106.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox106.StyleName = "";
            this.textBox106.Value = "= Fields.BuyLeaves";
            // 
            // textBox121
            // 
            this.textBox121.Name = "textBox121";
            this.textBox121.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox121.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox121.Style.BorderStyle.Right = BorderType.Dashed;
            this.textBox121.Style.Font.Name = "IRANSansX";
            this.textBox121.Style.Font.Size = Unit.Point(8D);
            this.textBox121.Style.TextAlign = HorizontalAlign.Left;
            this.textBox121.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox121.StyleName = "";
            this.textBox121.Value = "کمک هزینه تغذیه :";
            // 
            // textBox118
            // 
            this.textBox118.Culture = new System.Globalization.CultureInfo("fa-IR");
            this.textBox118.Format = "{0:N0}";
            this.textBox118.Name = "textBox118";
            this.textBox118.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox118.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox118.Style.BorderStyle.Left = BorderType.Dashed;
            this.textBox118.Style.Font.Name = "IRANSansX";
            this.textBox118.Style.Font.Size = Unit.Point(8D);
            this.textBox118.Style.TextAlign = HorizontalAlign.Left;
            this.textBox118.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox118.StyleName = "";
            this.textBox118.Value = "= Fields.MealAllowance";
            // 
            // textBox117
            // 
            this.textBox117.CanGrow = false;
            this.textBox117.KeepTogether = false;
            this.textBox117.Name = "textBox117";
            this.textBox117.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox117.Style.BackgroundColor = System.Drawing.Color.Empty;
            this.textBox117.Style.BorderStyle.Right = BorderType.Dashed;
            this.textBox117.Style.Font.Name = "IRANSansX";
            this.textBox117.Style.Font.Size = Unit.Point(8D);
            this.textBox117.Style.TextAlign = HorizontalAlign.Left;
            this.textBox117.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox117.StyleName = "";
            this.textBox117.Value = "سایر مزایا :";
            // 
            // textBox112
            // 
            this.textBox112.CanGrow = false;
            this.textBox112.Culture = new System.Globalization.CultureInfo("fa-IR");
            this.textBox112.Format = "{0:N0}";
            this.textBox112.KeepTogether = false;
            this.textBox112.Name = "textBox112";
            this.textBox112.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox112.Style.BackgroundColor = System.Drawing.Color.Empty;
            this.textBox112.Style.BorderStyle.Left = BorderType.Dashed;
            this.textBox112.Style.Font.Name = "IRANSansX";
            this.textBox112.Style.Font.Size = Unit.Point(8D);
            this.textBox112.Style.TextAlign = HorizontalAlign.Left;
            this.textBox112.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox112.StyleName = "";
            this.textBox112.Value = "= Fields.OtherAdds";
            // 
            // textBox111
            // 
            this.textBox111.Name = "textBox111";
            this.textBox111.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox111.Style.BorderStyle.Right = BorderType.Dashed;
            this.textBox111.Style.Font.Name = "IRANSansX";
            this.textBox111.Style.Font.Size = Unit.Point(8D);
            this.textBox111.Style.TextAlign = HorizontalAlign.Left;
            this.textBox111.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox111.StyleName = "";
            this.textBox111.Value = "حق بیمه :";
            // 
            // textBox5
            // 
            this.textBox5.Culture = new System.Globalization.CultureInfo("fa-IR");
            this.textBox5.Format = "{0:N0}";
            this.textBox5.Name = "textBox5";
            this.textBox5.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox5.Style.BorderStyle.Left = BorderType.Dashed;
            this.textBox5.Style.Font.Name = "IRANSansX";
            this.textBox5.Style.Font.Size = Unit.Point(8D);
            this.textBox5.Style.TextAlign = HorizontalAlign.Left;
            this.textBox5.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox5.StyleName = "";
            this.textBox5.Value = "= Fields.Insurance";
            // 
            // textBox4
            // 
            this.textBox4.Name = "textBox4";
            this.textBox4.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox4.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox4.Style.BorderStyle.Right = BorderType.Dashed;
            this.textBox4.Style.Font.Name = "IRANSansX";
            this.textBox4.Style.Font.Size = Unit.Point(8D);
            this.textBox4.Style.TextAlign = HorizontalAlign.Left;
            this.textBox4.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox4.StyleName = "";
            this.textBox4.Value = "جریمه تاخیر :";
            // 
            // textBox8
            // 
            this.textBox8.Culture = new System.Globalization.CultureInfo("fa-IR");
            this.textBox8.Format = "{0:N0}";
            this.textBox8.Name = "textBox8";
            this.textBox8.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox8.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox8.Style.BorderStyle.Left = BorderType.Dashed;
            this.textBox8.Style.Font.Name = "IRANSansX";
            this.textBox8.Style.Font.Size = Unit.Point(8D);
            this.textBox8.Style.TextAlign = HorizontalAlign.Left;
            this.textBox8.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox8.StyleName = "";
            this.textBox8.Value = "= Fields.JarimehTaakhir";
            // 
            // textBox6
            // 
            this.textBox6.Name = "textBox6";
            this.textBox6.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox6.Style.BorderStyle.Right = BorderType.Dashed;
            this.textBox6.Style.Font.Name = "IRANSansX";
            this.textBox6.Style.Font.Size = Unit.Point(8D);
            this.textBox6.Style.TextAlign = HorizontalAlign.Left;
            this.textBox6.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox6.StyleName = "";
            this.textBox6.Value = "وام :";
            // 
            // textBox22
            // 
            this.textBox22.Culture = new System.Globalization.CultureInfo("fa-IR");
            this.textBox22.Format = "{0:N0}";
            this.textBox22.Name = "textBox22";
            this.textBox22.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox22.Style.BorderStyle.Left = BorderType.Dashed;
            this.textBox22.Style.Font.Name = "IRANSansX";
            this.textBox22.Style.Font.Size = Unit.Point(8D);
            this.textBox22.Style.TextAlign = HorizontalAlign.Left;
            this.textBox22.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox22.StyleName = "";
            this.textBox22.Value = "= Fields.Loan";
            // 
            // textBox21
            // 
            this.textBox21.Name = "textBox21";
            this.textBox21.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox21.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox21.Style.BorderStyle.Right = BorderType.Dashed;
            this.textBox21.Style.Font.Name = "IRANSansX";
            this.textBox21.Style.Font.Size = Unit.Point(8D);
            this.textBox21.Style.TextAlign = HorizontalAlign.Left;
            this.textBox21.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox21.StyleName = "";
            this.textBox21.Value = "مساعدی :";
            // 
            // textBox92
            // 
            this.textBox92.Culture = new System.Globalization.CultureInfo("fa-IR");
            this.textBox92.Format = "{0:N0}";
            this.textBox92.Name = "textBox92";
            this.textBox92.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox92.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox92.Style.BorderStyle.Left = BorderType.Dashed;
            this.textBox92.Style.Font.Name = "IRANSansX";
            this.textBox92.Style.Font.Size = Unit.Point(8D);
            this.textBox92.Style.TextAlign = HorizontalAlign.Left;
            this.textBox92.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox92.StyleName = "";
            this.textBox92.Value = "= Fields.Mosaedi";
            // 
            // textBox87
            // 
            this.textBox87.CanGrow = false;
            this.textBox87.KeepTogether = false;
            this.textBox87.Name = "textBox87";
            this.textBox87.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox87.Style.BackgroundColor = System.Drawing.Color.Empty;
            this.textBox87.Style.BorderStyle.Right = BorderType.Dashed;
            this.textBox87.Style.Font.Name = "IRANSansX";
            this.textBox87.Style.Font.Size = Unit.Point(8D);
            this.textBox87.Style.TextAlign = HorizontalAlign.Left;
            this.textBox87.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox87.StyleName = "";
            this.textBox87.Value = "بیمه تکمیلی :";
            // 
            // textBox10
            // 
            this.textBox10.CanGrow = false;
            this.textBox10.Culture = new System.Globalization.CultureInfo("fa-IR");
            this.textBox10.Format = "{0:N0}";
            this.textBox10.KeepTogether = false;
            this.textBox10.Name = "textBox10";
            this.textBox10.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox10.Style.BackgroundColor = System.Drawing.Color.Empty;
            this.textBox10.Style.BorderStyle.Left = BorderType.Dashed;
            this.textBox10.Style.Font.Name = "IRANSansX";
            this.textBox10.Style.Font.Size = Unit.Point(8D);
            this.textBox10.Style.TextAlign = HorizontalAlign.Left;
            this.textBox10.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox10.StyleName = "";
            this.textBox10.Value = "= Fields.BimehTakmili";
            // 
            // textBox9
            // 
            this.textBox9.Name = "textBox9";
            this.textBox9.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox9.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox9.Style.BorderStyle.Right = BorderType.Dashed;
            this.textBox9.Style.Font.Name = "IRANSansX";
            this.textBox9.Style.Font.Size = Unit.Point(8D);
            this.textBox9.Style.TextAlign = HorizontalAlign.Left;
            this.textBox9.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox9.StyleName = "";
            this.textBox9.Value = "مالیات :";
            // 
            // textBox28
            // 
            this.textBox28.Culture = new System.Globalization.CultureInfo("fa-IR");
            this.textBox28.Format = "{0:N0}";
            this.textBox28.Name = "textBox28";
            this.textBox28.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox28.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox28.Style.BorderStyle.Left = BorderType.Dashed;
            this.textBox28.Style.Font.Name = "IRANSansX";
            this.textBox28.Style.Font.Size = Unit.Point(8D);
            this.textBox28.Style.TextAlign = HorizontalAlign.Left;
            this.textBox28.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox28.StyleName = "";
            this.textBox28.Value = "= Fields.Tax";
            // 
            // textBox27
            // 
            this.textBox27.Name = "textBox27";
            this.textBox27.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox27.Style.BorderStyle.Right = BorderType.Dashed;
            this.textBox27.Style.Font.Name = "IRANSansX";
            this.textBox27.Style.Font.Size = Unit.Point(8D);
            this.textBox27.Style.TextAlign = HorizontalAlign.Left;
            this.textBox27.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox27.StyleName = "";
            this.textBox27.Value = "سایر کسورات :";
            // 
            // textBox34
            // 
            this.textBox34.Culture = new System.Globalization.CultureInfo("fa-IR");
            this.textBox34.Format = "{0:N0}";
            this.textBox34.Name = "textBox34";
            this.textBox34.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox34.Style.BorderStyle.Left = BorderType.Dashed;
            this.textBox34.Style.Font.Name = "IRANSansX";
            this.textBox34.Style.Font.Size = Unit.Point(8D);
            this.textBox34.Style.TextAlign = HorizontalAlign.Left;
            this.textBox34.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox34.StyleName = "";
            this.textBox34.Value = "= Fields.OtherPenalty";
            // 
            // textBox33
            // 
            this.textBox33.Name = "textBox33";
            this.textBox33.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox33.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox33.Style.BorderStyle.Right = BorderType.Dashed;
            this.textBox33.Style.Font.Name = "IRANSansX";
            this.textBox33.Style.Font.Size = Unit.Point(8D);
            this.textBox33.Style.TextAlign = HorizontalAlign.Left;
            this.textBox33.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox33.StyleName = "";
            this.textBox33.Value = "کسر هزار ریال :";
            // 
            // textBox40
            // 
            this.textBox40.Culture = new System.Globalization.CultureInfo("fa-IR");
            this.textBox40.Format = "{0:N0}";
            this.textBox40.Name = "textBox40";
            this.textBox40.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox40.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox40.Style.BorderStyle.Left = BorderType.Dashed;
            this.textBox40.Style.Font.Name = "IRANSansX";
            this.textBox40.Style.Font.Size = Unit.Point(8D);
            this.textBox40.Style.TextAlign = HorizontalAlign.Left;
            this.textBox40.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox40.StyleName = "";
            this.textBox40.Value = "= Fields.KasrHezar";
            // 
            // textBoxNotApproved
            // 
            this.textBoxNotApproved.Angle = 0D;
            this.textBoxNotApproved.CanGrow = false;
            this.textBoxNotApproved.KeepTogether = false;
            this.textBoxNotApproved.Name = "textBoxNotApproved";
            this.textBoxNotApproved.Size = new SizeU(Unit.Cm(5D), Unit.Cm(6.6D));
            this.textBoxNotApproved.Style.BorderStyle.Left = BorderType.Dashed;
            this.textBoxNotApproved.Style.BorderStyle.Right = BorderType.Dashed;
            this.textBoxNotApproved.Style.Color = System.Drawing.SystemColors.GrayText;
            this.textBoxNotApproved.Style.Font.Bold = true;
            this.textBoxNotApproved.Style.Font.Name = "IRANSansX";
            this.textBoxNotApproved.Style.Font.Size = Unit.Point(40D);
            this.textBoxNotApproved.Style.TextAlign = HorizontalAlign.Center;
            this.textBoxNotApproved.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBoxNotApproved.StyleName = "Fields";
            this.textBoxNotApproved.Value = "= iif ( Fields.IsApproved <> true , \"تایید نشده\" , \"\")";
            // 
            // textBox68
            // 
            this.textBox68.Name = "textBox68";
            this.textBox68.Size = new SizeU(Unit.Cm(3.7D), Unit.Cm(0.6D));
            this.textBox68.Style.BorderStyle.Right = BorderType.Dashed;
            this.textBox68.Style.TextAlign = HorizontalAlign.Left;
            this.textBox68.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox68.StyleName = "";
            // 
            // textBox69
            // 
            this.textBox69.Name = "textBox69";
            this.textBox69.Size = new SizeU(Unit.Cm(3.7D), Unit.Cm(0.6D));
            this.textBox69.Style.BorderStyle.Right = BorderType.Dashed;
            this.textBox69.Style.TextAlign = HorizontalAlign.Left;
            this.textBox69.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox69.StyleName = "";
            // 
            // textBox136
            // 
            this.textBox136.Name = "textBox136";
            this.textBox136.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox136.Style.BorderStyle.Right = BorderType.Dashed;
            this.textBox136.Style.TextAlign = HorizontalAlign.Left;
            this.textBox136.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox136.StyleName = "";
            // 
            // textBox137
            // 
            this.textBox137.Name = "textBox137";
            this.textBox137.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox137.Style.BorderStyle.Right = BorderType.Dashed;
            this.textBox137.Style.TextAlign = HorizontalAlign.Left;
            this.textBox137.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox137.StyleName = "";
            // 
            // textBox39
            // 
            this.textBox39.Name = "textBox39";
            this.textBox39.Size = new SizeU(Unit.Cm(3.699D), Unit.Cm(0.6D));
            this.textBox39.Style.BorderStyle.Right = BorderType.Dashed;
            this.textBox39.Style.Font.Name = "IRANSansX";
            this.textBox39.Style.Font.Size = Unit.Point(8D);
            this.textBox39.Style.TextAlign = HorizontalAlign.Left;
            this.textBox39.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox39.StyleName = "Fields";
            this.textBox39.Value = "کارکرد (روز) :";
            // 
            // textBox45
            // 
            this.textBox45.Culture = new System.Globalization.CultureInfo("fa-IR");
            this.textBox45.Format = "";
            this.textBox45.Name = "textBox45";
            this.textBox45.Size = new SizeU(Unit.Cm(1.3D), Unit.Cm(0.6D));
            this.textBox45.Style.BorderStyle.Left = BorderType.Dashed;
            this.textBox45.Style.Font.Name = "IRANSansX";
            this.textBox45.Style.Font.Size = Unit.Point(8D);
            this.textBox45.Style.TextAlign = HorizontalAlign.Left;
            this.textBox45.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox45.StyleName = "Fields";
            this.textBox45.Value = "= Salary.Classes.DatabaseOperator.ConvertNumbersToPersian(Fields.WorkDays, \"##,#0.#\")";
            // 
            // textBox14
            // 
            this.textBox14.Name = "textBox14";
            this.textBox14.Size = new SizeU(Unit.Cm(3.7D), Unit.Cm(0.6D));
            this.textBox14.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox14.Style.BorderStyle.Right = BorderType.Dashed;
            this.textBox14.Style.Font.Name = "IRANSansX";
            this.textBox14.Style.Font.Size = Unit.Point(8D);
            this.textBox14.Style.TextAlign = HorizontalAlign.Left;
            this.textBox14.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox14.StyleName = "Fields";
            this.textBox14.Value = "=IIf(Fields.KarSaati = true, \"کارکرد (ساعت) :\", \"اضافه کار (ساعت) :\")\r\n\r\n";
            // 
            // textBox46
            // 
            this.textBox46.Culture = new System.Globalization.CultureInfo("fa-IR");
            this.textBox46.Format = "{0:0}";
            this.textBox46.Name = "textBox46";
            this.textBox46.Size = new SizeU(Unit.Cm(1.3D), Unit.Cm(0.6D));
            this.textBox46.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox46.Style.BorderStyle.Left = BorderType.Dashed;
            this.textBox46.Style.Font.Name = "IRANSansX";
            this.textBox46.Style.Font.Size = Unit.Point(8D);
            this.textBox46.Style.TextAlign = HorizontalAlign.Left;
            this.textBox46.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox46.StyleName = "Fields";
            this.textBox46.Value = "= Fields.OverTimeHours";
            // 
            // textBox15
            // 
            this.textBox15.Name = "textBox15";
            this.textBox15.Size = new SizeU(Unit.Cm(3.699D), Unit.Cm(0.6D));
            this.textBox15.Style.BackgroundColor = System.Drawing.Color.Empty;
            this.textBox15.Style.BorderStyle.Right = BorderType.Dashed;
            this.textBox15.Style.Font.Name = "IRANSansX";
            this.textBox15.Style.Font.Size = Unit.Point(7.5D);
            this.textBox15.Style.TextAlign = HorizontalAlign.Left;
            this.textBox15.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox15.StyleName = "Fields";
            this.textBox15.Value = "کار در روز تعطیل (ساعت) :";
            // 
            // textBox55
            // 
            this.textBox55.Culture = new System.Globalization.CultureInfo("fa-IR");
            this.textBox55.Format = "{0:N0}";
            this.textBox55.Name = "textBox55";
            this.textBox55.Size = new SizeU(Unit.Cm(1.3D), Unit.Cm(0.6D));
            this.textBox55.Style.BackgroundColor = System.Drawing.Color.Empty;
            this.textBox55.Style.BorderStyle.Left = BorderType.Dashed;
            this.textBox55.Style.Font.Name = "IRANSansX";
            this.textBox55.Style.Font.Size = Unit.Point(8D);
            this.textBox55.Style.TextAlign = HorizontalAlign.Left;
            this.textBox55.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox55.StyleName = "Fields";
            this.textBox55.Value = "= Fields.JomeKariHours";
            // 
            // textBox25
            // 
            this.textBox25.Name = "textBox25";
            this.textBox25.Size = new SizeU(Unit.Cm(3.699D), Unit.Cm(0.6D));
            this.textBox25.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox25.Style.BorderStyle.Right = BorderType.Dashed;
            this.textBox25.Style.Font.Name = "IRANSansX";
            this.textBox25.Style.Font.Size = Unit.Point(7.5D);
            this.textBox25.Style.TextAlign = HorizontalAlign.Left;
            this.textBox25.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox25.StyleName = "Fields";
            this.textBox25.Value = "ماموریت داخل استان (ساعت) :";
            // 
            // textBox56
            // 
            this.textBox56.Culture = new System.Globalization.CultureInfo("fa-IR");
            this.textBox56.Format = "{0:0}";
            this.textBox56.Name = "textBox56";
            this.textBox56.Size = new SizeU(Unit.Cm(1.3D), Unit.Cm(0.6D));
            this.textBox56.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox56.Style.BorderStyle.Left = BorderType.Dashed;
            this.textBox56.Style.Font.Name = "IRANSansX";
            this.textBox56.Style.Font.Size = Unit.Point(8D);
            this.textBox56.Style.TextAlign = HorizontalAlign.Left;
            this.textBox56.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox56.StyleName = "Fields";
            this.textBox56.Value = "= Fields.InStateMissionHour";
            // 
            // textBox95
            // 
            this.textBox95.CanGrow = false;
            this.textBox95.Name = "textBox95";
            this.textBox95.Size = new SizeU(Unit.Cm(3.699D), Unit.Cm(0.6D));
            this.textBox95.Style.BackgroundColor = System.Drawing.Color.Empty;
            this.textBox95.Style.BorderStyle.Right = BorderType.Dashed;
            this.textBox95.Style.Font.Name = "IRANSansX";
            this.textBox95.Style.Font.Size = Unit.Point(7.5D);
            this.textBox95.Style.TextAlign = HorizontalAlign.Left;
            this.textBox95.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox95.StyleName = "Fields";
            this.textBox95.Value = "ماموریت خارج استان (روز) :";
            // 
            // textBox61
            // 
            this.textBox61.CanGrow = false;
            this.textBox61.Culture = new System.Globalization.CultureInfo("fa-IR");
            this.textBox61.Format = "{0:N0}";
            this.textBox61.Name = "textBox61";
            this.textBox61.Size = new SizeU(Unit.Cm(1.3D), Unit.Cm(0.6D));
            this.textBox61.Style.BackgroundColor = System.Drawing.Color.Empty;
            this.textBox61.Style.BorderStyle.Left = BorderType.Dashed;
            this.textBox61.Style.Font.Name = "IRANSansX";
            this.textBox61.Style.Font.Size = Unit.Point(8D);
            this.textBox61.Style.TextAlign = HorizontalAlign.Left;
            this.textBox61.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox61.StyleName = "Fields";
            this.textBox61.Value = "= Fields.OutStateMissionDay";
            // 
            // textBox19
            // 
            this.textBox19.CanGrow = false;
            this.textBox19.Name = "textBox19";
            this.textBox19.Size = new SizeU(Unit.Cm(3.699D), Unit.Cm(0.6D));
            this.textBox19.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox19.Style.BorderStyle.Right = BorderType.Dashed;
            this.textBox19.Style.Font.Name = "IRANSansX";
            this.textBox19.Style.Font.Size = Unit.Point(7.5D);
            this.textBox19.Style.TextAlign = HorizontalAlign.Left;
            this.textBox19.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox19.StyleName = "Fields";
            this.textBox19.Value = "ماموریت خارجی (روز) :";
            // 
            // textBox62
            // 
            this.textBox62.CanGrow = false;
            this.textBox62.Culture = new System.Globalization.CultureInfo("fa-IR");
            this.textBox62.Format = "{0:N0}";
            this.textBox62.Name = "textBox62";
            this.textBox62.Size = new SizeU(Unit.Cm(1.3D), Unit.Cm(0.6D));
            this.textBox62.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox62.Style.BorderStyle.Left = BorderType.Dashed;
            this.textBox62.Style.Font.Name = "IRANSansX";
            this.textBox62.Style.Font.Size = Unit.Point(8D);
            this.textBox62.Style.TextAlign = HorizontalAlign.Left;
            this.textBox62.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox62.StyleName = "Fields";
            this.textBox62.Value = "= Fields.OutCountryMissionDays";
            // 
            // textBox31
            // 
            this.textBox31.CanGrow = false;
            this.textBox31.KeepTogether = false;
            this.textBox31.Name = "textBox31";
            this.textBox31.Size = new SizeU(Unit.Cm(3.699D), Unit.Cm(0.6D));
            this.textBox31.Style.BackgroundColor = System.Drawing.Color.Empty;
            this.textBox31.Style.BorderStyle.Right = BorderType.Dashed;
            this.textBox31.Style.Font.Name = "IRANSansX";
            this.textBox31.Style.Font.Size = Unit.Point(7.5D);
            this.textBox31.Style.TextAlign = HorizontalAlign.Left;
            this.textBox31.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox31.StyleName = "Fields";
            this.textBox31.Value = "خودرو (کیلومتر) :";
            // 
            // textBox63
            // 
            this.textBox63.CanGrow = false;
            this.textBox63.Culture = new System.Globalization.CultureInfo("fa-IR");
            this.textBox63.Format = "{0:N0}";
            this.textBox63.KeepTogether = false;
            this.textBox63.Name = "textBox63";
            this.textBox63.Size = new SizeU(Unit.Cm(1.3D), Unit.Cm(0.6D));
            this.textBox63.Style.BackgroundColor = System.Drawing.Color.Empty;
            this.textBox63.Style.BorderStyle.Left = BorderType.Dashed;
            this.textBox63.Style.Font.Name = "IRANSansX";
            this.textBox63.Style.Font.Size = Unit.Point(8D);
            this.textBox63.Style.TextAlign = HorizontalAlign.Left;
            this.textBox63.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox63.StyleName = "Fields";
            this.textBox63.Value = "= Fields.CarKilometer";
            // 
            // textBox37
            // 
            this.textBox37.Bindings.Add(new Binding("Visible", "= Fields.KarSaati = false"));
            this.textBox37.Name = "textBox37";
            this.textBox37.Size = new SizeU(Unit.Cm(5D), Unit.Cm(1.2D));
            this.textBox37.Style.Font.Name = "IRANSansX";
            this.textBox37.Style.Font.Size = Unit.Point(11D);
            this.textBox37.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox37.StyleName = "Header";
            this.textBox37.Value = "وضعیت مرخصی";
            // 
            // textBox59
            // 
            this.textBox59.Bindings.Add(new Binding("Visible", "= Fields.KarSaati = false"));
            this.textBox59.Name = "textBox59";
            this.textBox59.Size = new SizeU(Unit.Cm(5D), Unit.Cm(0.6D));
            this.textBox59.Style.BackgroundColor = System.Drawing.Color.FromArgb(235, 244, 250);
            this.textBox59.Style.BorderStyle.Default = BorderType.Dashed;
            this.textBox59.Style.BorderWidth.Default = Unit.Point(0.5D);
            this.textBox59.Style.Font.Bold = true;
            this.textBox59.Style.Font.Name = "IRANSansX";
            this.textBox59.Style.Font.Size = Unit.Point(7D);
            this.textBox59.Style.TextAlign = HorizontalAlign.Center;
            this.textBox59.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox59.StyleName = "Fields";
            this.textBox59.Value = "ماه جاری";
            // 
            // textBox65
            // 
            this.textBox65.Bindings.Add(new Binding("Visible", "= Fields.KarSaati = false"));
            this.textBox65.Name = "textBox65";
            this.textBox65.Size = new SizeU(Unit.Cm(3.7D), Unit.Cm(0.6D));
            this.textBox65.Style.BorderStyle.Right = BorderType.Dashed;
            this.textBox65.Style.Font.Name = "IRANSansX";
            this.textBox65.Style.Font.Size = Unit.Point(8D);
            this.textBox65.Style.TextAlign = HorizontalAlign.Left;
            this.textBox65.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox65.StyleName = "Fields";
            this.textBox65.Value = "با حقوق (روز) :";
            // 
            // textBox70
            // 
            this.textBox70.Bindings.Add(new Binding("Visible", "= Fields.KarSaati = false"));
            this.textBox70.Name = "textBox70";
            this.textBox70.Size = new SizeU(Unit.Cm(3.7D), Unit.Cm(0.6D));
            this.textBox70.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox70.Style.BorderStyle.Right = BorderType.Dashed;
            this.textBox70.Style.Font.Name = "IRANSansX";
            this.textBox70.Style.Font.Size = Unit.Point(8D);
            this.textBox70.Style.TextAlign = HorizontalAlign.Left;
            this.textBox70.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox70.StyleName = "Fields";
            this.textBox70.Value = "بدون حقوق (روز) :";
            // 
            // textBox71
            // 
            this.textBox71.Bindings.Add(new Binding("Visible", "= Fields.KarSaati = false"));
            this.textBox71.Culture = new System.Globalization.CultureInfo("fa-IR");
            this.textBox71.Format = "";
            this.textBox71.Name = "textBox71";
            this.textBox71.Size = new SizeU(Unit.Cm(1.3D), Unit.Cm(0.6D));
            this.textBox71.Style.BorderStyle.Left = BorderType.Dashed;
            this.textBox71.Style.Font.Name = "IRANSansX";
            this.textBox71.Style.Font.Size = Unit.Point(8D);
            this.textBox71.Style.TextAlign = HorizontalAlign.Left;
            this.textBox71.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox71.StyleName = "Fields";
            this.textBox71.Value = "=Salary.Classes.DatabaseOperator.ConvertNumbersToPersian(Fields.NormalLeave, \"F1\")";
            // 
            // textBox75
            // 
            this.textBox75.Bindings.Add(new Binding("Visible", "= Fields.KarSaati = false"));
            this.textBox75.Culture = new System.Globalization.CultureInfo("fa-IR");
            this.textBox75.Format = "";
            this.textBox75.Name = "textBox75";
            this.textBox75.Size = new SizeU(Unit.Cm(1.3D), Unit.Cm(0.6D));
            this.textBox75.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox75.Style.BorderStyle.Left = BorderType.Dashed;
            this.textBox75.Style.Font.Name = "IRANSansX";
            this.textBox75.Style.Font.Size = Unit.Point(8D);
            this.textBox75.Style.TextAlign = HorizontalAlign.Left;
            this.textBox75.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox75.StyleName = "Fields";
            this.textBox75.Value = "=Salary.Classes.DatabaseOperator.ConvertNumbersToPersian(Fields.WithoutWageLeave, \"F1\")\r\n";
            // 
            // textBox79
            // 
            this.textBox79.Bindings.Add(new Binding("Visible", "= Fields.KarSaati = false"));
            this.textBox79.CanGrow = false;
            this.textBox79.KeepTogether = false;
            this.textBox79.Name = "textBox79";
            this.textBox79.Size = new SizeU(Unit.Cm(3.7D), Unit.Cm(0.6D));
            this.textBox79.Style.BorderStyle.Right = BorderType.Dashed;
            this.textBox79.Style.Font.Name = "IRANSansX";
            this.textBox79.Style.Font.Size = Unit.Point(8D);
            this.textBox79.Style.TextAlign = HorizontalAlign.Left;
            this.textBox79.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox79.StyleName = "Fields";
            this.textBox79.Value = "تشویقی (روز) :";
            // 
            // textBox80
            // 
            this.textBox80.Bindings.Add(new Binding("Visible", "= Fields.KarSaati = false"));
            this.textBox80.CanGrow = false;
            this.textBox80.Culture = new System.Globalization.CultureInfo("fa-IR");
            this.textBox80.Format = "";
            this.textBox80.KeepTogether = false;
            this.textBox80.Name = "textBox80";
            this.textBox80.Size = new SizeU(Unit.Cm(1.3D), Unit.Cm(0.6D));
            this.textBox80.Style.BorderStyle.Left = BorderType.Dashed;
            this.textBox80.Style.Font.Name = "IRANSansX";
            this.textBox80.Style.Font.Size = Unit.Point(8D);
            this.textBox80.Style.TextAlign = HorizontalAlign.Left;
            this.textBox80.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox80.StyleName = "Fields";
            this.textBox80.TextWrap = true;
            this.textBox80.Value = "=Salary.Classes.DatabaseOperator.ConvertNumbersToPersian(Fields.IncentiveLeave, \"F1\")";
            // 
            // textBox83
            // 
            this.textBox83.Bindings.Add(new Binding("Visible", "= Fields.KarSaati = false"));
            this.textBox83.CanGrow = false;
            this.textBox83.KeepTogether = false;
            this.textBox83.Name = "textBox83";
            this.textBox83.Size = new SizeU(Unit.Cm(5D), Unit.Cm(0.6D));
            this.textBox83.Style.BackgroundColor = System.Drawing.Color.FromArgb(235, 244, 250);
            this.textBox83.Style.BorderStyle.Default = BorderType.Dashed;
            this.textBox83.Style.BorderWidth.Default = Unit.Point(0.5D);
            this.textBox83.Style.Font.Bold = true;
            this.textBox83.Style.Font.Name = "IRANSansX";
            this.textBox83.Style.Font.Size = Unit.Point(7D);
            this.textBox83.Style.TextAlign = HorizontalAlign.Center;
            this.textBox83.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox83.StyleName = "Fields";
            this.textBox83.Value = "کل";
            // 
            // textBox85
            // 
            this.textBox85.Bindings.Add(new Binding("Visible", "= Fields.KarSaati = false"));
            this.textBox85.CanGrow = false;
            this.textBox85.KeepTogether = false;
            this.textBox85.Name = "textBox85";
            this.textBox85.Size = new SizeU(Unit.Cm(3.7D), Unit.Cm(0.6D));
            this.textBox85.Style.BorderStyle.Right = BorderType.Dashed;
            this.textBox85.Style.Font.Name = "IRANSansX";
            this.textBox85.Style.Font.Size = Unit.Point(8D);
            this.textBox85.Style.TextAlign = HorizontalAlign.Left;
            this.textBox85.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox85.StyleName = "Fields";
            this.textBox85.Value = "تشویقی (روز) :";
            // 
            // textBox86
            // 
            this.textBox86.Bindings.Add(new Binding("Visible", "= Fields.KarSaati = false"));
            this.textBox86.CanGrow = false;
            this.textBox86.Culture = new System.Globalization.CultureInfo("fa-IR");
            this.textBox86.Format = "";
            this.textBox86.KeepTogether = false;
            this.textBox86.Name = "textBox86";
            this.textBox86.Size = new SizeU(Unit.Cm(1.3D), Unit.Cm(0.6D));
            this.textBox86.Style.BorderStyle.Left = BorderType.Dashed;
            this.textBox86.Style.Font.Name = "IRANSansX";
            this.textBox86.Style.Font.Size = Unit.Point(8D);
            this.textBox86.Style.TextAlign = HorizontalAlign.Left;
            this.textBox86.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox86.StyleName = "Fields";
            this.textBox86.Value = "=Salary.Classes.DatabaseOperator.ConvertNumbersToPersian(Fields.TotalIncentiveLeave, \"F1\")";
            // 
            // textBox89
            // 
            this.textBox89.Bindings.Add(new Binding("Visible", "= Fields.KarSaati = false"));
            this.textBox89.Name = "textBox89";
            this.textBox89.Size = new SizeU(Unit.Cm(3.7D), Unit.Cm(0.6D));
            this.textBox89.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox89.Style.BorderStyle.Right = BorderType.Dashed;
            this.textBox89.Style.Font.Name = "IRANSansX";
            this.textBox89.Style.Font.Size = Unit.Point(8D);
            this.textBox89.Style.TextAlign = HorizontalAlign.Left;
            this.textBox89.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox89.StyleName = "Fields";
            this.textBox89.Value = "مانده (روز) :";
            // 
            // textBox93
            // 
            this.textBox93.Bindings.Add(new Binding("Visible", "= Fields.KarSaati = false"));
            this.textBox93.Culture = new System.Globalization.CultureInfo("fa-IR");
            this.textBox93.Format = "";
            this.textBox93.Name = "textBox93";
            this.textBox93.Size = new SizeU(Unit.Cm(1.3D), Unit.Cm(0.6D));
            this.textBox93.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox93.Style.BorderStyle.Left = BorderType.Dashed;
            this.textBox93.Style.Font.Name = "IRANSansX";
            this.textBox93.Style.Font.Size = Unit.Point(8D);
            this.textBox93.Style.TextAlign = HorizontalAlign.Left;
            this.textBox93.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox93.StyleName = "Fields";
            this.textBox93.Value = "=Salary.Classes.DatabaseOperator.ConvertNumbersToPersian(Fields.RemindingLeaves,\"F1\")";
            // 
            // pictureBoxPersonalImage
            // 
            this.pictureBoxPersonalImage.Bindings.Add(new Binding("Value", "=Salary.Classes.Salaries.ReportImageHelper.DbOrDefaultImage(Fields.Photo)"));
            this.pictureBoxPersonalImage.MimeType = "image/png";
            this.pictureBoxPersonalImage.Name = "pictureBoxPersonalImage";
            this.pictureBoxPersonalImage.Size = new SizeU(Unit.Cm(5D), Unit.Cm(3.6D));
            this.pictureBoxPersonalImage.Sizing = ImageSizeMode.ScaleProportional;
            this.pictureBoxPersonalImage.Style.BorderStyle.Left = BorderType.Dashed;
            this.pictureBoxPersonalImage.Style.BorderStyle.Right = BorderType.Dashed;
            this.pictureBoxPersonalImage.Style.Padding.Bottom = Unit.Cm(0.2D);
            this.pictureBoxPersonalImage.Style.Padding.Left = Unit.Cm(0.2D);
            this.pictureBoxPersonalImage.Style.Padding.Right = Unit.Cm(0.2D);
            this.pictureBoxPersonalImage.Style.Padding.Top = Unit.Cm(0.2D);
            this.pictureBoxPersonalImage.Style.TextAlign = HorizontalAlign.Center;
            this.pictureBoxPersonalImage.Style.VerticalAlign = VerticalAlign.Middle;
            // 
            // textBox12
            // 
            this.textBox12.Name = "textBox12";
            this.textBox12.Size = new SizeU(Unit.Cm(5D), Unit.Cm(0.6D));
            this.textBox12.Style.BorderStyle.Left = BorderType.Dashed;
            this.textBox12.Style.BorderStyle.Right = BorderType.Dashed;
            this.textBox12.Style.Font.Name = "IRANSansX";
            this.textBox12.Style.Font.Size = Unit.Point(8D);
            this.textBox12.Style.TextAlign = HorizontalAlign.Center;
            this.textBox12.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox12.StyleName = "Fields";
            this.textBox12.Value = "= Fields.FullName";
            // 
            // textBox16
            // 
            this.textBox16.CanGrow = false;
            this.textBox16.KeepTogether = false;
            this.textBox16.Name = "textBox16";
            this.textBox16.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox16.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox16.Style.BorderStyle.Right = BorderType.Dashed;
            this.textBox16.Style.Font.Name = "IRANSansX";
            this.textBox16.Style.Font.Size = Unit.Point(8D);
            this.textBox16.Style.TextAlign = HorizontalAlign.Left;
            this.textBox16.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox16.StyleName = "Fields";
            this.textBox16.Value = "کد پرسنلی :";
            // 
            // textBox20
            // 
            this.textBox20.Name = "textBox20";
            this.textBox20.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox20.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox20.Style.BorderStyle.Left = BorderType.Dashed;
            this.textBox20.Style.Font.Name = "IRANSansX";
            this.textBox20.Style.Font.Size = Unit.Point(8D);
            this.textBox20.Style.TextAlign = HorizontalAlign.Left;
            this.textBox20.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox20.StyleName = "Fields";
            this.textBox20.Value = "= Fields.PersonalNumber";
            // 
            // textBox26
            // 
            this.textBox26.Name = "textBox26";
            this.textBox26.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox26.Style.BorderStyle.Right = BorderType.Dashed;
            this.textBox26.Style.Font.Name = "IRANSansX";
            this.textBox26.Style.Font.Size = Unit.Point(8D);
            this.textBox26.Style.TextAlign = HorizontalAlign.Left;
            this.textBox26.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox26.StyleName = "Fields";
            this.textBox26.Value = "شماره ملی :";
            // 
            // textBox32
            // 
            this.textBox32.Culture = new System.Globalization.CultureInfo("fa-IR");
            this.textBox32.Name = "textBox32";
            this.textBox32.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox32.Style.BorderStyle.Left = BorderType.Dashed;
            this.textBox32.Style.Font.Name = "IRANSansX";
            this.textBox32.Style.Font.Size = Unit.Point(8D);
            this.textBox32.Style.TextAlign = HorizontalAlign.Left;
            this.textBox32.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox32.StyleName = "Fields";
            this.textBox32.Value = "= Salary.Classes.DatabaseOperator.ConvertNumbersToPersian(Fields.NationalNo)";
            // 
            // textBox38
            // 
            this.textBox38.Name = "textBox38";
            this.textBox38.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox38.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox38.Style.BorderStyle.Right = BorderType.Dashed;
            this.textBox38.Style.Font.Name = "IRANSansX";
            this.textBox38.Style.Font.Size = Unit.Point(8D);
            this.textBox38.Style.TextAlign = HorizontalAlign.Left;
            this.textBox38.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox38.StyleName = "Fields";
            this.textBox38.Value = "شماره بیمه :";
            // 
            // textBox44
            // 
            this.textBox44.Name = "textBox44";
            this.textBox44.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox44.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox44.Style.BorderStyle.Left = BorderType.Dashed;
            this.textBox44.Style.Font.Name = "IRANSansX";
            this.textBox44.Style.Font.Size = Unit.Point(8D);
            this.textBox44.Style.TextAlign = HorizontalAlign.Left;
            this.textBox44.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox44.StyleName = "Fields";
            this.textBox44.Value = "=iif( Len(Fields.InsuranceNumber) > 2, Salary.Classes.DatabaseOperator.ConvertNumbersToPersian(Fields.InsuranceNumber), \"---\")";
            // 
            // textBox76
            // 
            this.textBox76.Name = "textBox76";
            this.textBox76.Size = new SizeU(Unit.Cm(5D), Unit.Cm(1.2D));
            this.textBox76.Style.TextAlign = HorizontalAlign.Center;
            this.textBox76.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox76.StyleName = "Header";
            this.textBox76.Value = "دستمزدها";
            // 
            // textBox54
            // 
            this.textBox54.Name = "textBox54";
            this.textBox54.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox54.Style.BorderStyle.Right = BorderType.Dashed;
            this.textBox54.Style.Font.Name = "IRANSansX";
            this.textBox54.Style.Font.Size = Unit.Point(8D);
            this.textBox54.Style.TextAlign = HorizontalAlign.Left;
            this.textBox54.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox54.StyleName = "Fields";
            this.textBox54.Value = "روزانه :";
            // 
            // textBox84
            // 
            this.textBox84.Culture = new System.Globalization.CultureInfo("fa-IR");
            this.textBox84.Format = "{0:N0}";
            this.textBox84.Name = "textBox84";
            this.textBox84.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox84.Style.BorderStyle.Left = BorderType.Dashed;
            this.textBox84.Style.Font.Name = "IRANSansX";
            this.textBox84.Style.Font.Size = Unit.Point(8D);
            this.textBox84.Style.TextAlign = HorizontalAlign.Left;
            this.textBox84.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox84.StyleName = "Fields";
            this.textBox84.Value = "= Fields.DailyWage";
            // 
            // textBox60
            // 
            this.textBox60.Culture = new System.Globalization.CultureInfo("fa-IR");
            this.textBox60.Format = "{0:N0}";
            this.textBox60.Name = "textBox60";
            this.textBox60.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox60.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox60.Style.BorderStyle.Left = BorderType.Dashed;
            this.textBox60.Style.Font.Name = "IRANSansX";
            this.textBox60.Style.Font.Size = Unit.Point(8D);
            this.textBox60.Style.TextAlign = HorizontalAlign.Left;
            this.textBox60.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox60.StyleName = "Fields";
            this.textBox60.Value = "= Fields.OvertimeWage";
            // 
            // textBox90
            // 
            this.textBox90.Name = "textBox90";
            this.textBox90.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox90.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox90.Style.BorderStyle.Right = BorderType.Dashed;
            this.textBox90.Style.Font.Name = "IRANSansX";
            this.textBox90.Style.Font.Size = Unit.Point(8D);
            this.textBox90.Style.TextAlign = HorizontalAlign.Left;
            this.textBox90.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox90.StyleName = "Fields";
            this.textBox90.Value = "=IIf(Fields.KarSaati = true, \"ساعتی :\", \"اضافه کار :\")\r\n";
            // 
            // textBox96
            // 
            this.textBox96.CanGrow = false;
            this.textBox96.KeepTogether = false;
            this.textBox96.Name = "textBox96";
            this.textBox96.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox96.Style.BackgroundColor = System.Drawing.Color.Empty;
            this.textBox96.Style.BorderStyle.Right = BorderType.Dashed;
            this.textBox96.Style.Font.Name = "IRANSansX";
            this.textBox96.Style.Font.Size = Unit.Point(7D);
            this.textBox96.Style.TextAlign = HorizontalAlign.Left;
            this.textBox96.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox96.StyleName = "Fields";
            this.textBox96.Value = "خودرو (کیلومتر) :";
            // 
            // textBox102
            // 
            this.textBox102.CanGrow = false;
            this.textBox102.Culture = new System.Globalization.CultureInfo("fa-IR");
            this.textBox102.Format = "{0:N0}";
            this.textBox102.KeepTogether = false;
            this.textBox102.Name = "textBox102";
            this.textBox102.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox102.Style.BackgroundColor = System.Drawing.Color.Empty;
            this.textBox102.Style.BorderStyle.Left = BorderType.Dashed;
            this.textBox102.Style.Font.Name = "IRANSansX";
            this.textBox102.Style.Font.Size = Unit.Point(8D);
            this.textBox102.Style.TextAlign = HorizontalAlign.Left;
            this.textBox102.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox102.StyleName = "Fields";
            this.textBox102.TextWrap = true;
            this.textBox102.Value = "= Fields.CarCostPerKilometer";
            // 
            // textBox107
            // 
            this.textBox107.CanGrow = false;
            this.textBox107.KeepTogether = false;
            this.textBox107.Name = "textBox107";
            this.textBox107.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox107.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox107.Style.BorderStyle.Right = BorderType.Dashed;
            this.textBox107.Style.Font.Name = "IRANSansX";
            this.textBox107.Style.Font.Size = Unit.Point(7D);
            this.textBox107.Style.TextAlign = HorizontalAlign.Left;
            this.textBox107.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox107.StyleName = "Fields";
            this.textBox107.Value = "=IIf (Fields.KarSaati = true,\"\", \"کار در روز تعطیل :\")";
            // 
            // textBox101
            // 
            this.textBox101.CanGrow = false;
            this.textBox101.Culture = new System.Globalization.CultureInfo("fa-IR");
            this.textBox101.Format = "{0:N0}";
            this.textBox101.Name = "textBox101";
            this.textBox101.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox101.Style.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.textBox101.Style.BorderStyle.Left = BorderType.Dashed;
            this.textBox101.Style.Font.Name = "IRANSansX";
            this.textBox101.Style.Font.Size = Unit.Point(8D);
            this.textBox101.Style.TextAlign = HorizontalAlign.Left;
            this.textBox101.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox101.StyleName = "Fields";
            this.textBox101.TextWrap = false;
            this.textBox101.Value = "=IIf (Fields.KarSaati = true,\"\", Fields.JomeKaryWage)\r\n";
            // 
            // textBox98
            // 
            this.textBox98.Name = "textBox98";
            this.textBox98.Size = new SizeU(Unit.Cm(10D), Unit.Cm(1.2D));
            this.textBox98.Style.Font.Name = "IRANSansX";
            this.textBox98.Style.Font.Size = Unit.Point(11D);
            this.textBox98.Style.Padding.Left = Unit.Point(20D);
            this.textBox98.Style.Padding.Right = Unit.Point(20D);
            this.textBox98.Style.TextAlign = HorizontalAlign.Center;
            this.textBox98.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox98.StyleName = "Header";
            this.textBox98.Value = "توضیحات";
            // 
            // textBox99
            // 
            this.textBox99.KeepTogether = false;
            this.textBox99.Name = "textBox99";
            this.textBox99.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox99.Style.BackgroundColor = System.Drawing.Color.FromArgb(116, 179, 224);
            this.textBox99.Style.BorderStyle.Bottom = BorderType.Dashed;
            this.textBox99.Style.BorderStyle.Left = BorderType.Solid;
            this.textBox99.Style.BorderStyle.Right = BorderType.Dashed;
            this.textBox99.Style.BorderStyle.Top = BorderType.Dashed;
            this.textBox99.Style.Font.Bold = true;
            this.textBox99.Style.Font.Name = "IRANSansX";
            this.textBox99.Style.Font.Size = Unit.Point(9D);
            this.textBox99.Style.TextAlign = HorizontalAlign.Left;
            this.textBox99.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox99.StyleName = "Fields";
            this.textBox99.Value = "جمع مزایا:";
            // 
            // textBox105
            // 
            this.textBox105.Culture = new System.Globalization.CultureInfo("fa-IR");
            this.textBox105.Format = "{0:N0}";
            this.textBox105.KeepTogether = false;
            this.textBox105.Name = "textBox105";
            this.textBox105.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox105.Style.BackgroundColor = System.Drawing.Color.FromArgb(116, 179, 224);
            this.textBox105.Style.BorderStyle.Bottom = BorderType.Dashed;
            this.textBox105.Style.BorderStyle.Left = BorderType.Dashed;
            this.textBox105.Style.BorderStyle.Top = BorderType.Dashed;
            this.textBox105.Style.Font.Bold = true;
            this.textBox105.Style.Font.Name = "IRANSansX";
            this.textBox105.Style.Font.Size = Unit.Point(9D);
            this.textBox105.Style.TextAlign = HorizontalAlign.Left;
            this.textBox105.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox105.StyleName = "Fields";
            this.textBox105.Value = "= Fields.Additions";
            // 
            // textBox113
            // 
            this.textBox113.KeepTogether = false;
            this.textBox113.Name = "textBox113";
            this.textBox113.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox113.Style.BackgroundColor = System.Drawing.Color.FromArgb(116, 179, 224);
            this.textBox113.Style.BorderStyle.Bottom = BorderType.Dashed;
            this.textBox113.Style.BorderStyle.Left = BorderType.Solid;
            this.textBox113.Style.BorderStyle.Right = BorderType.Dashed;
            this.textBox113.Style.BorderStyle.Top = BorderType.Dashed;
            this.textBox113.Style.Font.Bold = true;
            this.textBox113.Style.Font.Name = "IRANSansX";
            this.textBox113.Style.Font.Size = Unit.Point(9D);
            this.textBox113.Style.TextAlign = HorizontalAlign.Left;
            this.textBox113.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox113.StyleName = "Fields";
            this.textBox113.Value = "جمع کسورات:";
            // 
            // textBox114
            // 
            this.textBox114.Culture = new System.Globalization.CultureInfo("fa-IR");
            this.textBox114.Format = "{0:N0}";
            this.textBox114.KeepTogether = false;
            this.textBox114.Name = "textBox114";
            this.textBox114.Size = new SizeU(Unit.Cm(2.5D), Unit.Cm(0.6D));
            this.textBox114.Style.BackgroundColor = System.Drawing.Color.FromArgb(116, 179, 224);
            this.textBox114.Style.BorderStyle.Bottom = BorderType.Dashed;
            this.textBox114.Style.BorderStyle.Left = BorderType.Dashed;
            this.textBox114.Style.BorderStyle.Top = BorderType.Dashed;
            this.textBox114.Style.Font.Bold = true;
            this.textBox114.Style.Font.Name = "IRANSansX";
            this.textBox114.Style.Font.Size = Unit.Point(9D);
            this.textBox114.Style.TextAlign = HorizontalAlign.Left;
            this.textBox114.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox114.StyleName = "Fields";
            this.textBox114.Value = "= Fields.Deductions+ Fields.KasrHezar";
            // 
            // textBox108
            // 
            this.textBox108.CanGrow = false;
            this.textBox108.KeepTogether = false;
            this.textBox108.Name = "textBox108";
            this.textBox108.Size = new SizeU(Unit.Cm(5D), Unit.Cm(0.7D));
            this.textBox108.Style.BackgroundColor = System.Drawing.Color.FromArgb(13, 78, 108);
            this.textBox108.Style.BorderStyle.Right = BorderType.Dashed;
            this.textBox108.Style.BorderStyle.Top = BorderType.Dashed;
            this.textBox108.Style.Color = System.Drawing.Color.White;
            this.textBox108.Style.Font.Bold = true;
            this.textBox108.Style.Font.Name = "IRANSansX";
            this.textBox108.Style.Font.Size = Unit.Point(10D);
            this.textBox108.Style.Padding.Left = Unit.Point(5D);
            this.textBox108.Style.Padding.Right = Unit.Point(5D);
            this.textBox108.Style.TextAlign = HorizontalAlign.Right;
            this.textBox108.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox108.StyleName = "";
            this.textBox108.Value = "خالص پرداختی :";
            // 
            // textBox110
            // 
            this.textBox110.CanGrow = false;
            this.textBox110.Culture = new System.Globalization.CultureInfo("fa-IR");
            this.textBox110.Format = "";
            this.textBox110.KeepTogether = false;
            this.textBox110.Name = "textBox110";
            this.textBox110.Size = new SizeU(Unit.Cm(5D), Unit.Cm(0.7D));
            this.textBox110.Style.BackgroundColor = System.Drawing.Color.FromArgb(13, 78, 108);
            this.textBox110.Style.BorderStyle.Left = BorderType.Dashed;
            this.textBox110.Style.BorderStyle.Top = BorderType.Dashed;
            this.textBox110.Style.Color = System.Drawing.Color.White;
            this.textBox110.Style.Font.Bold = true;
            this.textBox110.Style.Font.Name = "IRANSansX";
            this.textBox110.Style.Font.Size = Unit.Point(10D);
            this.textBox110.Style.Padding.Left = Unit.Point(5D);
            this.textBox110.Style.Padding.Right = Unit.Point(5D);
            this.textBox110.Style.TextAlign = HorizontalAlign.Left;
            this.textBox110.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox110.StyleName = "";
            this.textBox110.Value = "= Salary.Classes.DatabaseOperator.ConvertNumbersToPersian(Format(\"{0:N0} ریال\",Fields.Additions - Fields.Deductions - Fields.KasrHezar))";
            // 
            // textBox104
            // 
            this.textBox104.CanGrow = false;
            this.textBox104.Culture = new System.Globalization.CultureInfo("fa-IR");
            this.textBox104.Format = "";
            this.textBox104.KeepTogether = false;
            this.textBox104.Name = "textBox104";
            this.textBox104.Size = new SizeU(Unit.Cm(10D), Unit.Cm(0.7D));
            this.textBox104.Style.BackgroundColor = System.Drawing.Color.FromArgb(13, 78, 108);
            this.textBox104.Style.BorderStyle.Bottom = BorderType.Dashed;
            this.textBox104.Style.BorderStyle.Left = BorderType.Dashed;
            this.textBox104.Style.BorderStyle.Right = BorderType.Dashed;
            this.textBox104.Style.BorderStyle.Top = BorderType.Solid;
            this.textBox104.Style.Color = System.Drawing.Color.White;
            this.textBox104.Style.Font.Bold = true;
            this.textBox104.Style.Font.Name = "IRANSansX";
            this.textBox104.Style.Font.Size = Unit.Point(8D);
            this.textBox104.Style.Padding.Left = Unit.Point(5D);
            this.textBox104.Style.Padding.Right = Unit.Point(5D);
            this.textBox104.Style.TextAlign = HorizontalAlign.Center;
            this.textBox104.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox104.StyleName = "";
            this.textBox104.Value = "= Salary.Classes.PNumberTString.num2str(Fields.Additions - Fields.Deductions - Fields.KasrHezar) + \" ریال\"";
            // 
            // textBox115
            // 
            this.textBox115.CanGrow = false;
            this.textBox115.Name = "textBox115";
            this.textBox115.Size = new SizeU(Unit.Cm(10D), Unit.Cm(1.4D));
            this.textBox115.Style.BorderStyle.Default = BorderType.Dashed;
            this.textBox115.Style.Font.Bold = false;
            this.textBox115.Style.Font.Name = "IRANSansX";
            this.textBox115.Style.Font.Size = Unit.Point(8D);
            this.textBox115.Style.TextAlign = HorizontalAlign.Left;
            this.textBox115.Value = "= Salary.Classes.DatabaseOperator.ConvertNumbersToPersian(Fields.Explain)";
            // 
            // sqlDataSource1
            // 
            this.sqlDataSource1.CalculatedFields.Add(new CalculatedField("KasrHezar", typeof(uint), " = (Fields.Additions - Fields.Deductions) % 1000"));
            this.sqlDataSource1.ConnectionString = "Salary.Properties.Settings.WorkTime";
            this.sqlDataSource1.Name = "sqlDataSource1";
            this.sqlDataSource1.Parameters.Add(new SqlDataSourceParameter("@Year", System.Data.DbType.Int32, "= Parameters.Year.Value"));
            this.sqlDataSource1.Parameters.Add(new SqlDataSourceParameter("@Month", System.Data.DbType.Int32, "= Parameters.Month.Value"));
            this.sqlDataSource1.Parameters.Add(new SqlDataSourceParameter("@PersonId", System.Data.DbType.Int32, "= Parameters.PersonId.Value"));
            this.sqlDataSource1.SelectCommand = "SELECT *\r\n  FROM [WorkTime].[salary].[vSalaryFishWithImage]\r\nWHERE  Year = @Year and Month = @Month and PersonId = @PersonId";
            // 
            // textBox116
            // 
            this.textBox116.Docking = DockingStyle.Top;
            this.textBox116.Location = new PointU(Unit.Cm(0D), Unit.Cm(16.285D));
            this.textBox116.Name = "textBox116";
            this.textBox116.Size = new SizeU(Unit.Cm(20D), Unit.Cm(0.6D));
            this.textBox116.Style.BackgroundColor = System.Drawing.Color.Empty;
            this.textBox116.Style.Font.Name = "IRANSansX";
            this.textBox116.Style.Font.Size = Unit.Point(7D);
            this.textBox116.Style.TextAlign = HorizontalAlign.Left;
            this.textBox116.StyleName = "Fields";
            this.textBox116.Value = "نسخه الکترونیک این فیش حقوقی بدون مهر دیجیتال شرکت نمونه (سهامی خاص) فاقد اعتبار می\u200Cباشد.";
            // 
            // SalaryFish1405
            // 
            this.DataSource = this.sqlDataSource1;
            this.Items.AddRange(new ReportItemBase[] {
            this.detail});
            this.Name = "SalaryFish1405";
            this.PageSettings.Margins = new MarginsU(Unit.Mm(5D), Unit.Mm(5D), Unit.Mm(5D), Unit.Mm(5D));
            this.PageSettings.PaperKind = System.Drawing.Printing.PaperKind.A4;
            reportParameter1.Name = "Year";
            reportParameter1.Type = ReportParameterType.Integer;
            reportParameter1.Value = "1404";
            reportParameter2.Name = "Month";
            reportParameter2.Type = ReportParameterType.Integer;
            reportParameter2.Value = "9";
            reportParameter3.Name = "PersonId";
            reportParameter3.Type = ReportParameterType.Integer;
            reportParameter3.Value = "2033";
            reportParameter4.Name = "CompanyName";
            reportParameter4.Value = "شرکت نمونه";
            this.ReportParameters.Add(reportParameter1);
            this.ReportParameters.Add(reportParameter2);
            this.ReportParameters.Add(reportParameter3);
            this.ReportParameters.Add(reportParameter4);
            styleRule1.Selectors.AddRange(new ISelector[] {
            new TypeSelector(typeof(TextItemBase)),
            new TypeSelector(typeof(HtmlTextBox))});
            styleRule1.Style.Padding.Left = Unit.Point(2D);
            styleRule1.Style.Padding.Right = Unit.Point(2D);
            styleRule2.Selectors.AddRange(new ISelector[] {
            new StyleSelector("Header")});
            styleRule2.Style.BackgroundColor = System.Drawing.Color.FromArgb(186, 217, 239);
            styleRule2.Style.BorderStyle.Default = BorderType.Dashed;
            styleRule2.Style.Font.Bold = true;
            styleRule2.Style.Font.Name = "IRANSansX";
            styleRule2.Style.Font.Size = Unit.Point(13D);
            styleRule2.Style.Padding.Bottom = Unit.Cm(0.2D);
            styleRule2.Style.Padding.Top = Unit.Cm(0.2D);
            styleRule2.Style.TextAlign = HorizontalAlign.Center;
            styleRule2.Style.VerticalAlign = VerticalAlign.Middle;
            styleRule3.Selectors.AddRange(new ISelector[] {
            new StyleSelector("Text")});
            styleRule3.Style.Font.Name = "IRANSansX";
            styleRule3.Style.Font.Size = Unit.Point(8D);
            styleRule3.Style.VerticalAlign = VerticalAlign.Middle;
            this.StyleSheet.AddRange(new StyleRule[] {
            styleRule1,
            styleRule2,
            styleRule3});
            this.Width = Unit.Cm(20D);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }
}
