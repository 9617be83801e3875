using System;
using System.Collections.Generic;
using System.ComponentModel;

using System.Drawing;
using System.Windows.Forms;


namespace BririTo
{
    partial class CysabexSelectAreas
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private IContainer components = null;
        private Panel panel1;
        private Panel panel2;
        private Panel panel3;
        private Panel panel4;
        private Panel p1;
        private Panel p2;
        private Panel p3;
        private Panel p4;
        private Panel p5;
        private Panel p6;
        private Panel p7;
        private Panel p8;
        private CysabexPanels selectPanel;
        private Label label1;
        private Panel toolPanel;
        private Panel panel11;
        private Panel panel10;
        private Panel panel9;
        private Panel panel5;
        private Panel panel6;
        private Panel panel7;
        private Panel panel8;
        private Panel panel12;
        private Panel panel13;
        private Panel panel16;
        private Panel panel14;
        private Panel panel15;
        private Panel panel17;
        private Panel panel18;
        private ComboBox listFontName;
        private ComboBox listFontSize;
        private CheckBox checkBold;
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CysabexSelectAreas));
            this.label1 = new System.Windows.Forms.Label();
            this.toolPanel = new System.Windows.Forms.Panel();
            this.panel17 = new System.Windows.Forms.Panel();
            this.panel12 = new System.Windows.Forms.Panel();
            this.panel8 = new System.Windows.Forms.Panel();
            this.panel7 = new System.Windows.Forms.Panel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.panel11 = new System.Windows.Forms.Panel();
            this.panel10 = new System.Windows.Forms.Panel();
            this.panel9 = new System.Windows.Forms.Panel();
            this.p7 = new System.Windows.Forms.Panel();
            this.p8 = new System.Windows.Forms.Panel();
            this.p6 = new System.Windows.Forms.Panel();
            this.p5 = new System.Windows.Forms.Panel();
            this.p4 = new System.Windows.Forms.Panel();
            this.p3 = new System.Windows.Forms.Panel();
            this.p2 = new System.Windows.Forms.Panel();
            this.p1 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel13 = new System.Windows.Forms.Panel();
            this.panel15 = new System.Windows.Forms.Panel();
            this.panel14 = new System.Windows.Forms.Panel();
            this.panel16 = new System.Windows.Forms.Panel();
            this.selectPanel = new BririTo.CysabexPanels();
            this.panel18 = new System.Windows.Forms.Panel();
            this.listFontName = new System.Windows.Forms.ComboBox();
            this.listFontSize = new System.Windows.Forms.ComboBox();
            this.checkBold = new System.Windows.Forms.CheckBox();
            this.toolPanel.SuspendLayout();
            this.panel13.SuspendLayout();
            this.panel18.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.label1.Enabled = false;
            this.label1.Location = new System.Drawing.Point(4, 0);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(0, 18);
            this.label1.TabIndex = 9;
            this.label1.UseCompatibleTextRendering = true;
            // 
            // toolPanel
            // 
            this.toolPanel.Controls.Add(this.panel17);
            this.toolPanel.Controls.Add(this.panel12);
            this.toolPanel.Controls.Add(this.panel8);
            this.toolPanel.Controls.Add(this.panel7);
            this.toolPanel.Controls.Add(this.panel6);
            this.toolPanel.Controls.Add(this.panel5);
            this.toolPanel.Controls.Add(this.panel11);
            this.toolPanel.Controls.Add(this.panel10);
            this.toolPanel.Controls.Add(this.panel9);
            this.toolPanel.Cursor = System.Windows.Forms.Cursors.Default;
            this.toolPanel.Location = new System.Drawing.Point(141, 240);
            this.toolPanel.Margin = new System.Windows.Forms.Padding(4);
            this.toolPanel.Name = "toolPanel";
            this.toolPanel.Size = new System.Drawing.Size(211, 24);
            this.toolPanel.TabIndex = 10;
            this.toolPanel.Visible = false;
            // 
            // panel17
            // 
            this.panel17.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel17.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel17.BackgroundImage")));
            this.panel17.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel17.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel17.Cursor = System.Windows.Forms.Cursors.Default;
            this.panel17.Location = new System.Drawing.Point(68, 2);
            this.panel17.Margin = new System.Windows.Forms.Padding(4);
            this.panel17.Name = "panel17";
            this.panel17.Size = new System.Drawing.Size(21, 20);
            this.panel17.TabIndex = 14;
            this.panel17.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panel17_MouseClick);
            // 
            // panel12
            // 
            this.panel12.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel12.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel12.BackgroundImage")));
            this.panel12.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel12.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel12.Cursor = System.Windows.Forms.Cursors.Default;
            this.panel12.Location = new System.Drawing.Point(117, 2);
            this.panel12.Margin = new System.Windows.Forms.Padding(4);
            this.panel12.Name = "panel12";
            this.panel12.Size = new System.Drawing.Size(21, 20);
            this.panel12.TabIndex = 13;
            this.panel12.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panel12_MouseClick);
            // 
            // panel8
            // 
            this.panel8.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel8.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel8.BackgroundImage")));
            this.panel8.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel8.Cursor = System.Windows.Forms.Cursors.Default;
            this.panel8.Location = new System.Drawing.Point(46, 2);
            this.panel8.Margin = new System.Windows.Forms.Padding(4);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(21, 20);
            this.panel8.TabIndex = 12;
            this.panel8.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panel8_MouseClick);
            // 
            // panel7
            // 
            this.panel7.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel7.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel7.BackgroundImage")));
            this.panel7.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel7.Cursor = System.Windows.Forms.Cursors.Default;
            this.panel7.Location = new System.Drawing.Point(95, 2);
            this.panel7.Margin = new System.Windows.Forms.Padding(4);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(21, 20);
            this.panel7.TabIndex = 11;
            this.panel7.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panel7_MouseClick);
            // 
            // panel6
            // 
            this.panel6.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel6.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel6.BackgroundImage")));
            this.panel6.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel6.Cursor = System.Windows.Forms.Cursors.Default;
            this.panel6.Location = new System.Drawing.Point(24, 2);
            this.panel6.Margin = new System.Windows.Forms.Padding(4);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(21, 20);
            this.panel6.TabIndex = 10;
            this.panel6.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panel6_MouseClick);
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel5.BackgroundImage")));
            this.panel5.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel5.Cursor = System.Windows.Forms.Cursors.Default;
            this.panel5.Location = new System.Drawing.Point(2, 2);
            this.panel5.Margin = new System.Windows.Forms.Padding(4);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(21, 20);
            this.panel5.TabIndex = 9;
            this.panel5.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panel5_MouseClick);
            // 
            // panel11
            // 
            this.panel11.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel11.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel11.BackgroundImage")));
            this.panel11.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel11.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel11.Cursor = System.Windows.Forms.Cursors.Default;
            this.panel11.Location = new System.Drawing.Point(187, 2);
            this.panel11.Margin = new System.Windows.Forms.Padding(4);
            this.panel11.Name = "panel11";
            this.panel11.Size = new System.Drawing.Size(21, 20);
            this.panel11.TabIndex = 7;
            this.panel11.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panel11_MouseClick);
            // 
            // panel10
            // 
            this.panel10.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel10.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel10.BackgroundImage")));
            this.panel10.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel10.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel10.Cursor = System.Windows.Forms.Cursors.Default;
            this.panel10.Location = new System.Drawing.Point(165, 2);
            this.panel10.Margin = new System.Windows.Forms.Padding(4);
            this.panel10.Name = "panel10";
            this.panel10.Size = new System.Drawing.Size(21, 20);
            this.panel10.TabIndex = 8;
            this.panel10.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panel10_MouseClick);
            // 
            // panel9
            // 
            this.panel9.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel9.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel9.BackgroundImage")));
            this.panel9.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel9.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel9.Cursor = System.Windows.Forms.Cursors.Default;
            this.panel9.Location = new System.Drawing.Point(143, 2);
            this.panel9.Margin = new System.Windows.Forms.Padding(4);
            this.panel9.Name = "panel9";
            this.panel9.Size = new System.Drawing.Size(21, 20);
            this.panel9.TabIndex = 6;
            this.panel9.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panel9_MouseClick);
            // 
            // p7
            // 
            this.p7.BackColor = System.Drawing.Color.LightSkyBlue;
            this.p7.Cursor = System.Windows.Forms.Cursors.SizeNS;
            this.p7.Location = new System.Drawing.Point(171, 225);
            this.p7.Margin = new System.Windows.Forms.Padding(4);
            this.p7.Name = "p7";
            this.p7.Size = new System.Drawing.Size(8, 8);
            this.p7.TabIndex = 7;
            this.p7.Visible = false;
            this.p7.MouseMove += new System.Windows.Forms.MouseEventHandler(this.p7_MouseMove);
            this.p7.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CysabexSelectAreas_MouseDown);
            this.p7.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CysabexSelectAreas_MouseUp);
            // 
            // p8
            // 
            this.p8.BackColor = System.Drawing.Color.LightSkyBlue;
            this.p8.Cursor = System.Windows.Forms.Cursors.SizeNWSE;
            this.p8.Location = new System.Drawing.Point(236, 225);
            this.p8.Margin = new System.Windows.Forms.Padding(4);
            this.p8.Name = "p8";
            this.p8.Size = new System.Drawing.Size(8, 8);
            this.p8.TabIndex = 7;
            this.p8.Visible = false;
            this.p8.MouseMove += new System.Windows.Forms.MouseEventHandler(this.p8_MouseMove);
            this.p8.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CysabexSelectAreas_MouseDown);
            this.p8.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CysabexSelectAreas_MouseUp);
            // 
            // p6
            // 
            this.p6.BackColor = System.Drawing.Color.LightSkyBlue;
            this.p6.Cursor = System.Windows.Forms.Cursors.SizeNESW;
            this.p6.Location = new System.Drawing.Point(104, 225);
            this.p6.Margin = new System.Windows.Forms.Padding(4);
            this.p6.Name = "p6";
            this.p6.Size = new System.Drawing.Size(8, 8);
            this.p6.TabIndex = 7;
            this.p6.Visible = false;
            this.p6.MouseMove += new System.Windows.Forms.MouseEventHandler(this.p6_MouseMove);
            this.p6.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CysabexSelectAreas_MouseDown);
            this.p6.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CysabexSelectAreas_MouseUp);
            // 
            // p5
            // 
            this.p5.BackColor = System.Drawing.Color.LightSkyBlue;
            this.p5.Cursor = System.Windows.Forms.Cursors.SizeWE;
            this.p5.Location = new System.Drawing.Point(236, 169);
            this.p5.Margin = new System.Windows.Forms.Padding(4);
            this.p5.Name = "p5";
            this.p5.Size = new System.Drawing.Size(8, 8);
            this.p5.TabIndex = 6;
            this.p5.Visible = false;
            this.p5.MouseMove += new System.Windows.Forms.MouseEventHandler(this.p5_MouseMove);
            this.p5.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CysabexSelectAreas_MouseDown);
            this.p5.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CysabexSelectAreas_MouseUp);
            // 
            // p4
            // 
            this.p4.BackColor = System.Drawing.Color.LightSkyBlue;
            this.p4.Cursor = System.Windows.Forms.Cursors.SizeWE;
            this.p4.Location = new System.Drawing.Point(104, 169);
            this.p4.Margin = new System.Windows.Forms.Padding(4);
            this.p4.Name = "p4";
            this.p4.Size = new System.Drawing.Size(8, 8);
            this.p4.TabIndex = 5;
            this.p4.Visible = false;
            this.p4.MouseMove += new System.Windows.Forms.MouseEventHandler(this.p4_MouseMove);
            this.p4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CysabexSelectAreas_MouseDown);
            this.p4.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CysabexSelectAreas_MouseUp);
            // 
            // p3
            // 
            this.p3.BackColor = System.Drawing.Color.LightSkyBlue;
            this.p3.Cursor = System.Windows.Forms.Cursors.SizeNESW;
            this.p3.Location = new System.Drawing.Point(236, 105);
            this.p3.Margin = new System.Windows.Forms.Padding(4);
            this.p3.Name = "p3";
            this.p3.Size = new System.Drawing.Size(8, 8);
            this.p3.TabIndex = 4;
            this.p3.Visible = false;
            this.p3.MouseMove += new System.Windows.Forms.MouseEventHandler(this.p3_MouseMove);
            this.p3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CysabexSelectAreas_MouseDown);
            this.p3.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CysabexSelectAreas_MouseUp);
            // 
            // p2
            // 
            this.p2.BackColor = System.Drawing.Color.LightSkyBlue;
            this.p2.Cursor = System.Windows.Forms.Cursors.SizeNS;
            this.p2.Location = new System.Drawing.Point(171, 105);
            this.p2.Margin = new System.Windows.Forms.Padding(4);
            this.p2.Name = "p2";
            this.p2.Size = new System.Drawing.Size(8, 8);
            this.p2.TabIndex = 4;
            this.p2.Visible = false;
            this.p2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.p2_MouseMove);
            this.p2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CysabexSelectAreas_MouseDown);
            this.p2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CysabexSelectAreas_MouseUp);
            // 
            // p1
            // 
            this.p1.BackColor = System.Drawing.Color.LightSkyBlue;
            this.p1.Cursor = System.Windows.Forms.Cursors.SizeNWSE;
            this.p1.Location = new System.Drawing.Point(104, 105);
            this.p1.Margin = new System.Windows.Forms.Padding(4);
            this.p1.Name = "p1";
            this.p1.Size = new System.Drawing.Size(8, 8);
            this.p1.TabIndex = 3;
            this.p1.Visible = false;
            this.p1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.p1_MouseMove);
            this.p1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CysabexSelectAreas_MouseDown);
            this.p1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CysabexSelectAreas_MouseUp);
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.LightSkyBlue;
            this.panel4.Location = new System.Drawing.Point(107, 231);
            this.panel4.Margin = new System.Windows.Forms.Padding(4);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(133, 1);
            this.panel4.TabIndex = 2;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.LightSkyBlue;
            this.panel3.Location = new System.Drawing.Point(239, 108);
            this.panel3.Margin = new System.Windows.Forms.Padding(4);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(1, 125);
            this.panel3.TabIndex = 1;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.LightSkyBlue;
            this.panel2.Location = new System.Drawing.Point(107, 108);
            this.panel2.Margin = new System.Windows.Forms.Padding(4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(133, 1);
            this.panel2.TabIndex = 1;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.LightSkyBlue;
            this.panel1.Location = new System.Drawing.Point(107, 108);
            this.panel1.Margin = new System.Windows.Forms.Padding(4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1, 125);
            this.panel1.TabIndex = 0;
            // 
            // panel13
            // 
            this.panel13.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel13.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel13.Controls.Add(this.panel15);
            this.panel13.Controls.Add(this.panel14);
            this.panel13.Controls.Add(this.panel16);
            this.panel13.Cursor = System.Windows.Forms.Cursors.Default;
            this.panel13.Location = new System.Drawing.Point(141, 267);
            this.panel13.Name = "panel13";
            this.panel13.Size = new System.Drawing.Size(66, 20);
            this.panel13.TabIndex = 11;
            this.panel13.Visible = false;
            // 
            // panel15
            // 
            this.panel15.BackColor = System.Drawing.Color.DimGray;
            this.panel15.Location = new System.Drawing.Point(47, 5);
            this.panel15.Name = "panel15";
            this.panel15.Size = new System.Drawing.Size(8, 8);
            this.panel15.TabIndex = 4;
            this.panel15.Tag = "5";
            this.panel15.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panel16_MouseClick);
            // 
            // panel14
            // 
            this.panel14.BackColor = System.Drawing.Color.DimGray;
            this.panel14.Location = new System.Drawing.Point(29, 6);
            this.panel14.Name = "panel14";
            this.panel14.Size = new System.Drawing.Size(6, 6);
            this.panel14.TabIndex = 3;
            this.panel14.Tag = "3";
            this.panel14.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panel16_MouseClick);
            // 
            // panel16
            // 
            this.panel16.BackColor = System.Drawing.Color.DimGray;
            this.panel16.Location = new System.Drawing.Point(13, 7);
            this.panel16.Name = "panel16";
            this.panel16.Size = new System.Drawing.Size(4, 4);
            this.panel16.TabIndex = 2;
            this.panel16.Tag = "1";
            this.panel16.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panel16_MouseClick);
            // 
            // selectPanel
            // 
            this.selectPanel.Cursor = System.Windows.Forms.Cursors.Default;
            this.selectPanel.Location = new System.Drawing.Point(-32768, -32768);
            this.selectPanel.Margin = new System.Windows.Forms.Padding(4);
            this.selectPanel.Name = "selectPanel";
            this.selectPanel.Size = new System.Drawing.Size(139, 125);
            this.selectPanel.TabIndex = 8;
            this.selectPanel.Visible = false;
            this.selectPanel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.selectPanel_MouseMove);
            this.selectPanel.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.CysabexSelectAreas_MouseDoubleClick);
            this.selectPanel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.selectPanel_MouseClick);
            this.selectPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.selectPanel_MouseDown);
            this.selectPanel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.selectPanel_MouseUp);
            // 
            // panel18
            // 
            this.panel18.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel18.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel18.Controls.Add(this.listFontName);
            this.panel18.Controls.Add(this.listFontSize);
            this.panel18.Controls.Add(this.checkBold);
            this.panel18.Cursor = System.Windows.Forms.Cursors.Default;
            this.panel18.Location = new System.Drawing.Point(214, 267);
            this.panel18.Margin = new System.Windows.Forms.Padding(4);
            this.panel18.Name = "panel18";
            this.panel18.Size = new System.Drawing.Size(250, 34);
            this.panel18.TabIndex = 13;
            this.panel18.Visible = false;
            // 
            // listFontName
            // 
            this.listFontName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.listFontName.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.listFontName.FormattingEnabled = true;
            this.listFontName.Location = new System.Drawing.Point(5, 4);
            this.listFontName.Margin = new System.Windows.Forms.Padding(4);
            this.listFontName.Name = "listFontName";
            this.listFontName.Size = new System.Drawing.Size(107, 25);
            this.listFontName.TabIndex = 7;
            // 
            // listFontSize
            // 
            this.listFontSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.listFontSize.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.listFontSize.FormattingEnabled = true;
            this.listFontSize.Items.AddRange(new object[] {
            "8",
            "9",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15",
            "16",
            "17",
            "18",
            "19",
            "20",
            "21",
            "22"});
            this.listFontSize.Location = new System.Drawing.Point(118, 4);
            this.listFontSize.Margin = new System.Windows.Forms.Padding(4);
            this.listFontSize.Name = "listFontSize";
            this.listFontSize.Size = new System.Drawing.Size(60, 25);
            this.listFontSize.TabIndex = 8;
            // 
            // checkBold
            // 
            this.checkBold.AutoSize = true;
            this.checkBold.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.checkBold.Location = new System.Drawing.Point(189, 6);
            this.checkBold.Margin = new System.Windows.Forms.Padding(4);
            this.checkBold.Name = "checkBold";
            this.checkBold.Size = new System.Drawing.Size(58, 21);
            this.checkBold.TabIndex = 9;
            this.checkBold.Text = "粗体";
            // 
            // CysabexSelectAreas
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.panel18);
            this.Controls.Add(this.panel13);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.p7);
            this.Controls.Add(this.p8);
            this.Controls.Add(this.p6);
            this.Controls.Add(this.p5);
            this.Controls.Add(this.p4);
            this.Controls.Add(this.p3);
            this.Controls.Add(this.p2);
            this.Controls.Add(this.p1);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.selectPanel);
            this.Controls.Add(this.toolPanel);
            this.Cursor = System.Windows.Forms.Cursors.Cross;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "CysabexSelectAreas";
            this.Size = new System.Drawing.Size(741, 526);
            this.Load += new System.EventHandler(this.CysabexSelectAreas_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.CysabexSelectAreas_Paint);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.CysabexSelectAreas_MouseMove);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.CysabexSelectAreas_MouseDoubleClick);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CysabexSelectAreas_MouseDown);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CysabexSelectAreas_MouseUp);
            this.toolPanel.ResumeLayout(false);
            this.panel13.ResumeLayout(false);
            this.panel18.ResumeLayout(false);
            this.panel18.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
