namespace BririTo {
    partial class CysabexDrawingPanel {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CysabexDrawingPanel));
            this.panel2 = new System.Windows.Forms.Panel();
            this.showColor = new System.Windows.Forms.Panel();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.listFontName = new System.Windows.Forms.ComboBox();
            this.listFontSize = new System.Windows.Forms.ComboBox();
            this.checkBold = new System.Windows.Forms.CheckBox();
            this.linePanel = new System.Windows.Forms.FlowLayoutPanel();
            this.line1 = new System.Windows.Forms.Panel();
            this.panel8 = new System.Windows.Forms.Panel();
            this.line2 = new System.Windows.Forms.Panel();
            this.panel11 = new System.Windows.Forms.Panel();
            this.line3 = new System.Windows.Forms.Panel();
            this.panel13 = new System.Windows.Forms.Panel();
            this.line4 = new System.Windows.Forms.Panel();
            this.panel15 = new System.Windows.Forms.Panel();
            this.line5 = new System.Windows.Forms.Panel();
            this.panel17 = new System.Windows.Forms.Panel();
            this.line6 = new System.Windows.Forms.Panel();
            this.panel19 = new System.Windows.Forms.Panel();
            this.panel_Tools = new System.Windows.Forms.FlowLayoutPanel();
            this.panl_Pen = new System.Windows.Forms.Panel();
            this.panel_Brush = new System.Windows.Forms.Panel();
            this.panel_Potegon = new System.Windows.Forms.Panel();
            this.panel_Text = new System.Windows.Forms.Panel();
            this.Panel_Drawing = new System.Windows.Forms.Panel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.btn_SaveAs = new System.Windows.Forms.Panel();
            this.btn_Undo = new System.Windows.Forms.Panel();
            this.btn_Redo = new System.Windows.Forms.Panel();
            this.Panel_Image = new BririTo.CysabexPanels();
            this.panel2.SuspendLayout();
            this.panel4.SuspendLayout();
            this.linePanel.SuspendLayout();
            this.line1.SuspendLayout();
            this.line2.SuspendLayout();
            this.line3.SuspendLayout();
            this.line4.SuspendLayout();
            this.line5.SuspendLayout();
            this.line6.SuspendLayout();
            this.panel_Tools.SuspendLayout();
            this.Panel_Drawing.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.Controls.Add(this.showColor);
            this.panel2.Controls.Add(this.textBox1);
            this.panel2.Controls.Add(this.panel4);
            this.panel2.Controls.Add(this.linePanel);
            this.panel2.Controls.Add(this.panel_Tools);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel2.Location = new System.Drawing.Point(399, 1);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(138, 325);
            this.panel2.TabIndex = 1;
            this.panel2.Click += new System.EventHandler(this.panel2_Click);
            // 
            // showColor
            // 
            this.showColor.BackColor = System.Drawing.Color.Red;
            this.showColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.showColor.Location = new System.Drawing.Point(3, 62);
            this.showColor.Name = "showColor";
            this.showColor.Size = new System.Drawing.Size(131, 18);
            this.showColor.TabIndex = 13;
            this.showColor.MouseDown += new System.Windows.Forms.MouseEventHandler(this.showColor_MouseDown);
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(-39, 257);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(11, 21);
            this.textBox1.TabIndex = 0;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.listFontName);
            this.panel4.Controls.Add(this.listFontSize);
            this.panel4.Controls.Add(this.checkBold);
            this.panel4.Location = new System.Drawing.Point(5, 92);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(128, 101);
            this.panel4.TabIndex = 12;
            this.panel4.Click += new System.EventHandler(this.panel2_Click);
            // 
            // listFontName
            // 
            this.listFontName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.listFontName.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.listFontName.FormattingEnabled = true;
            this.listFontName.Location = new System.Drawing.Point(4, 3);
            this.listFontName.Name = "listFontName";
            this.listFontName.Size = new System.Drawing.Size(121, 21);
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
            this.listFontSize.Location = new System.Drawing.Point(4, 30);
            this.listFontSize.Name = "listFontSize";
            this.listFontSize.Size = new System.Drawing.Size(83, 21);
            this.listFontSize.TabIndex = 8;
            // 
            // checkBold
            // 
            this.checkBold.AutoSize = true;
            this.checkBold.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.checkBold.Location = new System.Drawing.Point(5, 55);
            this.checkBold.Name = "checkBold";
            this.checkBold.Size = new System.Drawing.Size(50, 17);
            this.checkBold.TabIndex = 9;
            this.checkBold.Text = "粗体";
            // 
            // linePanel
            // 
            this.linePanel.Controls.Add(this.line1);
            this.linePanel.Controls.Add(this.line2);
            this.linePanel.Controls.Add(this.line3);
            this.linePanel.Controls.Add(this.line4);
            this.linePanel.Controls.Add(this.line5);
            this.linePanel.Controls.Add(this.line6);
            this.linePanel.Location = new System.Drawing.Point(1, 32);
            this.linePanel.Name = "linePanel";
            this.linePanel.Size = new System.Drawing.Size(132, 22);
            this.linePanel.TabIndex = 1;
            // 
            // line1
            // 
            this.line1.Controls.Add(this.panel8);
            this.line1.Location = new System.Drawing.Point(0, 0);
            this.line1.Margin = new System.Windows.Forms.Padding(0);
            this.line1.Name = "line1";
            this.line1.Size = new System.Drawing.Size(22, 22);
            this.line1.TabIndex = 3;
            this.line1.Tag = "1";
            this.line1.MouseLeave += new System.EventHandler(this.line1_MouseLeave);
            this.line1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.line1_MouseMove);
            this.line1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.line1_MouseClick);
            // 
            // panel8
            // 
            this.panel8.BackColor = System.Drawing.Color.Black;
            this.panel8.Enabled = false;
            this.panel8.Location = new System.Drawing.Point(10, 10);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(1, 1);
            this.panel8.TabIndex = 2;
            // 
            // line2
            // 
            this.line2.Controls.Add(this.panel11);
            this.line2.Location = new System.Drawing.Point(22, 0);
            this.line2.Margin = new System.Windows.Forms.Padding(0);
            this.line2.Name = "line2";
            this.line2.Size = new System.Drawing.Size(22, 22);
            this.line2.TabIndex = 4;
            this.line2.Tag = "3";
            this.line2.MouseLeave += new System.EventHandler(this.line1_MouseLeave);
            this.line2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.line1_MouseMove);
            this.line2.MouseClick += new System.Windows.Forms.MouseEventHandler(this.line1_MouseClick);
            // 
            // panel11
            // 
            this.panel11.BackColor = System.Drawing.Color.Black;
            this.panel11.Enabled = false;
            this.panel11.Location = new System.Drawing.Point(9, 9);
            this.panel11.Name = "panel11";
            this.panel11.Size = new System.Drawing.Size(3, 3);
            this.panel11.TabIndex = 2;
            // 
            // line3
            // 
            this.line3.BackColor = System.Drawing.Color.LightSteelBlue;
            this.line3.Controls.Add(this.panel13);
            this.line3.Location = new System.Drawing.Point(44, 0);
            this.line3.Margin = new System.Windows.Forms.Padding(0);
            this.line3.Name = "line3";
            this.line3.Size = new System.Drawing.Size(22, 22);
            this.line3.TabIndex = 5;
            this.line3.Tag = "5";
            this.line3.MouseLeave += new System.EventHandler(this.line1_MouseLeave);
            this.line3.MouseMove += new System.Windows.Forms.MouseEventHandler(this.line1_MouseMove);
            this.line3.MouseClick += new System.Windows.Forms.MouseEventHandler(this.line1_MouseClick);
            // 
            // panel13
            // 
            this.panel13.BackColor = System.Drawing.Color.Black;
            this.panel13.Enabled = false;
            this.panel13.Location = new System.Drawing.Point(8, 8);
            this.panel13.Name = "panel13";
            this.panel13.Size = new System.Drawing.Size(5, 5);
            this.panel13.TabIndex = 2;
            // 
            // line4
            // 
            this.line4.Controls.Add(this.panel15);
            this.line4.Location = new System.Drawing.Point(66, 0);
            this.line4.Margin = new System.Windows.Forms.Padding(0);
            this.line4.Name = "line4";
            this.line4.Size = new System.Drawing.Size(22, 22);
            this.line4.TabIndex = 6;
            this.line4.Tag = "7";
            this.line4.MouseLeave += new System.EventHandler(this.line1_MouseLeave);
            this.line4.MouseMove += new System.Windows.Forms.MouseEventHandler(this.line1_MouseMove);
            this.line4.MouseClick += new System.Windows.Forms.MouseEventHandler(this.line1_MouseClick);
            // 
            // panel15
            // 
            this.panel15.BackColor = System.Drawing.Color.Black;
            this.panel15.Enabled = false;
            this.panel15.Location = new System.Drawing.Point(7, 7);
            this.panel15.Name = "panel15";
            this.panel15.Size = new System.Drawing.Size(7, 7);
            this.panel15.TabIndex = 2;
            // 
            // line5
            // 
            this.line5.Controls.Add(this.panel17);
            this.line5.Location = new System.Drawing.Point(88, 0);
            this.line5.Margin = new System.Windows.Forms.Padding(0);
            this.line5.Name = "line5";
            this.line5.Size = new System.Drawing.Size(22, 22);
            this.line5.TabIndex = 7;
            this.line5.Tag = "9";
            this.line5.MouseLeave += new System.EventHandler(this.line1_MouseLeave);
            this.line5.MouseMove += new System.Windows.Forms.MouseEventHandler(this.line1_MouseMove);
            this.line5.MouseClick += new System.Windows.Forms.MouseEventHandler(this.line1_MouseClick);
            // 
            // panel17
            // 
            this.panel17.BackColor = System.Drawing.Color.Black;
            this.panel17.Enabled = false;
            this.panel17.Location = new System.Drawing.Point(6, 6);
            this.panel17.Name = "panel17";
            this.panel17.Size = new System.Drawing.Size(9, 9);
            this.panel17.TabIndex = 2;
            // 
            // line6
            // 
            this.line6.Controls.Add(this.panel19);
            this.line6.Location = new System.Drawing.Point(110, 0);
            this.line6.Margin = new System.Windows.Forms.Padding(0);
            this.line6.Name = "line6";
            this.line6.Size = new System.Drawing.Size(22, 22);
            this.line6.TabIndex = 8;
            this.line6.Tag = "11";
            this.line6.MouseLeave += new System.EventHandler(this.line1_MouseLeave);
            this.line6.MouseMove += new System.Windows.Forms.MouseEventHandler(this.line1_MouseMove);
            this.line6.MouseClick += new System.Windows.Forms.MouseEventHandler(this.line1_MouseClick);
            // 
            // panel19
            // 
            this.panel19.BackColor = System.Drawing.Color.Black;
            this.panel19.Enabled = false;
            this.panel19.Location = new System.Drawing.Point(5, 5);
            this.panel19.Name = "panel19";
            this.panel19.Size = new System.Drawing.Size(11, 11);
            this.panel19.TabIndex = 2;
            // 
            // panel_Tools
            // 
            this.panel_Tools.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel_Tools.BackgroundImage")));
            this.panel_Tools.Controls.Add(this.panl_Pen);
            this.panel_Tools.Controls.Add(this.panel_Brush);
            this.panel_Tools.Controls.Add(this.panel_Potegon);
            this.panel_Tools.Controls.Add(this.panel_Text);
            this.panel_Tools.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel_Tools.Location = new System.Drawing.Point(0, 0);
            this.panel_Tools.Margin = new System.Windows.Forms.Padding(0);
            this.panel_Tools.Name = "panel_Tools";
            this.panel_Tools.Size = new System.Drawing.Size(138, 26);
            this.panel_Tools.TabIndex = 0;
            // 
            // panl_Pen
            // 
            this.panl_Pen.BackColor = System.Drawing.Color.Silver;
            this.panl_Pen.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panl_Pen.BackgroundImage")));
            this.panl_Pen.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.panl_Pen.Location = new System.Drawing.Point(3, 0);
            this.panl_Pen.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.panl_Pen.Name = "panl_Pen";
            this.panl_Pen.Size = new System.Drawing.Size(25, 25);
            this.panl_Pen.TabIndex = 1;
            this.panl_Pen.Tag = "0";
            this.panl_Pen.MouseLeave += new System.EventHandler(this.line1_MouseLeave);
            this.panl_Pen.MouseMove += new System.Windows.Forms.MouseEventHandler(this.line1_MouseMove);
            this.panl_Pen.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panl_Pen_MouseClick);
            // 
            // panel_Brush
            // 
            this.panel_Brush.BackColor = System.Drawing.Color.Transparent;
            this.panel_Brush.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel_Brush.BackgroundImage")));
            this.panel_Brush.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.panel_Brush.Location = new System.Drawing.Point(28, 0);
            this.panel_Brush.Margin = new System.Windows.Forms.Padding(0);
            this.panel_Brush.Name = "panel_Brush";
            this.panel_Brush.Size = new System.Drawing.Size(25, 25);
            this.panel_Brush.TabIndex = 2;
            this.panel_Brush.Tag = "1";
            this.panel_Brush.MouseLeave += new System.EventHandler(this.line1_MouseLeave);
            this.panel_Brush.MouseMove += new System.Windows.Forms.MouseEventHandler(this.line1_MouseMove);
            this.panel_Brush.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panl_Pen_MouseClick);
            // 
            // panel_Potegon
            // 
            this.panel_Potegon.BackColor = System.Drawing.Color.Transparent;
            this.panel_Potegon.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel_Potegon.BackgroundImage")));
            this.panel_Potegon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.panel_Potegon.Location = new System.Drawing.Point(53, 0);
            this.panel_Potegon.Margin = new System.Windows.Forms.Padding(0);
            this.panel_Potegon.Name = "panel_Potegon";
            this.panel_Potegon.Size = new System.Drawing.Size(25, 25);
            this.panel_Potegon.TabIndex = 3;
            this.panel_Potegon.Tag = "2";
            this.panel_Potegon.MouseLeave += new System.EventHandler(this.line1_MouseLeave);
            this.panel_Potegon.MouseMove += new System.Windows.Forms.MouseEventHandler(this.line1_MouseMove);
            this.panel_Potegon.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panl_Pen_MouseClick);
            // 
            // panel_Text
            // 
            this.panel_Text.BackColor = System.Drawing.Color.Transparent;
            this.panel_Text.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel_Text.BackgroundImage")));
            this.panel_Text.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.panel_Text.Location = new System.Drawing.Point(78, 0);
            this.panel_Text.Margin = new System.Windows.Forms.Padding(0);
            this.panel_Text.Name = "panel_Text";
            this.panel_Text.Size = new System.Drawing.Size(25, 25);
            this.panel_Text.TabIndex = 4;
            this.panel_Text.Tag = "3";
            this.panel_Text.MouseLeave += new System.EventHandler(this.line1_MouseLeave);
            this.panel_Text.MouseMove += new System.Windows.Forms.MouseEventHandler(this.line1_MouseMove);
            this.panel_Text.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panl_Pen_MouseClick);
            // 
            // Panel_Drawing
            // 
            this.Panel_Drawing.BackColor = System.Drawing.Color.White;
            this.Panel_Drawing.Controls.Add(this.Panel_Image);
            this.Panel_Drawing.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Panel_Drawing.Location = new System.Drawing.Point(1, 1);
            this.Panel_Drawing.Name = "Panel_Drawing";
            this.Panel_Drawing.Size = new System.Drawing.Size(397, 325);
            this.Panel_Drawing.TabIndex = 0;
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Right;
            this.splitter1.Location = new System.Drawing.Point(398, 1);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(1, 325);
            this.splitter1.TabIndex = 2;
            this.splitter1.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(1, 326);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(536, 1);
            this.panel1.TabIndex = 3;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel3.Controls.Add(this.btn_SaveAs);
            this.panel3.Controls.Add(this.btn_Undo);
            this.panel3.Controls.Add(this.btn_Redo);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(1, 327);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(536, 28);
            this.panel3.TabIndex = 4;
            // 
            // btn_SaveAs
            // 
            this.btn_SaveAs.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_SaveAs.BackgroundImage")));
            this.btn_SaveAs.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_SaveAs.Location = new System.Drawing.Point(65, 2);
            this.btn_SaveAs.Margin = new System.Windows.Forms.Padding(2, 2, 0, 0);
            this.btn_SaveAs.Name = "btn_SaveAs";
            this.btn_SaveAs.Size = new System.Drawing.Size(24, 24);
            this.btn_SaveAs.TabIndex = 18;
            this.btn_SaveAs.MouseLeave += new System.EventHandler(this.line1_MouseLeave);
            this.btn_SaveAs.MouseMove += new System.Windows.Forms.MouseEventHandler(this.line1_MouseMove);
            this.btn_SaveAs.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btn_SaveAs_MouseClick);
            // 
            // btn_Undo
            // 
            this.btn_Undo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_Undo.BackgroundImage")));
            this.btn_Undo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btn_Undo.Location = new System.Drawing.Point(9, 2);
            this.btn_Undo.Margin = new System.Windows.Forms.Padding(2, 2, 0, 0);
            this.btn_Undo.Name = "btn_Undo";
            this.btn_Undo.Size = new System.Drawing.Size(24, 24);
            this.btn_Undo.TabIndex = 16;
            this.btn_Undo.MouseLeave += new System.EventHandler(this.line1_MouseLeave);
            this.btn_Undo.MouseMove += new System.Windows.Forms.MouseEventHandler(this.line1_MouseMove);
            this.btn_Undo.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btn_Undo_MouseClick);
            // 
            // btn_Redo
            // 
            this.btn_Redo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_Redo.BackgroundImage")));
            this.btn_Redo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btn_Redo.Location = new System.Drawing.Point(37, 2);
            this.btn_Redo.Margin = new System.Windows.Forms.Padding(2, 2, 0, 0);
            this.btn_Redo.Name = "btn_Redo";
            this.btn_Redo.Size = new System.Drawing.Size(24, 24);
            this.btn_Redo.TabIndex = 17;
            this.btn_Redo.MouseLeave += new System.EventHandler(this.line1_MouseLeave);
            this.btn_Redo.MouseMove += new System.Windows.Forms.MouseEventHandler(this.line1_MouseMove);
            this.btn_Redo.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btn_Redo_MouseClick);
            // 
            // Panel_Image
            // 
            this.Panel_Image.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Panel_Image.Location = new System.Drawing.Point(0, 0);
            this.Panel_Image.Name = "Panel_Image";
            this.Panel_Image.Size = new System.Drawing.Size(397, 325);
            this.Panel_Image.TabIndex = 0;
            this.Panel_Image.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Panel_Image_MouseMove);
            this.Panel_Image.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.Panel_Image_MouseDoubleClick);
            this.Panel_Image.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Panel_Image_MouseDown);
            this.Panel_Image.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Panel_Image_MouseUp);
            // 
            // CysabexDrawingPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightSkyBlue;
            this.Controls.Add(this.Panel_Drawing);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel3);
            this.Name = "CysabexDrawingPanel";
            this.Padding = new System.Windows.Forms.Padding(1);
            this.Size = new System.Drawing.Size(538, 356);
            this.Load += new System.EventHandler(this.CysabexDrawingPanel_Load);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.linePanel.ResumeLayout(false);
            this.line1.ResumeLayout(false);
            this.line2.ResumeLayout(false);
            this.line3.ResumeLayout(false);
            this.line4.ResumeLayout(false);
            this.line5.ResumeLayout(false);
            this.line6.ResumeLayout(false);
            this.panel_Tools.ResumeLayout(false);
            this.Panel_Drawing.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel Panel_Drawing;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.FlowLayoutPanel panel_Tools;
        private System.Windows.Forms.Panel panl_Pen;
        private System.Windows.Forms.Panel panel_Brush;
        private System.Windows.Forms.Panel panel_Potegon;
        private System.Windows.Forms.Panel panel_Text;
        private System.Windows.Forms.FlowLayoutPanel linePanel;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.Panel line1;
        private System.Windows.Forms.Panel line2;
        private System.Windows.Forms.Panel panel11;
        private System.Windows.Forms.Panel line3;
        private System.Windows.Forms.Panel panel13;
        private System.Windows.Forms.Panel line4;
        private System.Windows.Forms.Panel panel15;
        private System.Windows.Forms.Panel line5;
        private System.Windows.Forms.Panel panel17;
        private System.Windows.Forms.Panel line6;
        private System.Windows.Forms.Panel panel19;
        private System.Windows.Forms.ComboBox listFontName;
        private System.Windows.Forms.ComboBox listFontSize;
        private System.Windows.Forms.CheckBox checkBold;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Panel showColor;
        private CysabexPanels Panel_Image;
        private System.Windows.Forms.Panel btn_Redo;
        private System.Windows.Forms.Panel btn_Undo;
        private System.Windows.Forms.Panel btn_SaveAs;
    }
}
