/*
 * Implements a department search dialog. Serach filters the table from MT.GetWorkGroupDataTable by
 * a code or name fragment, turns each match into its full backslash path with GetWorkGroupPath,
 * sorts by that path and fills the list view. The OK button and a left double-click both go
 * through SelectIt, which appends the picked ids to _SelectGroupList and sets DialogResult to OK,
 * closing the modal form. MT has to be assigned before the form loads, because Load reads its
 * image list. The column sorter created in Load keeps the sort state that later column clicks
 * toggle.
 */
namespace SelnoRex
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    public class SelectWorkGroup : Form
    {
        private LinkLabel btn_Serach;
        private IContainer components;
        /// <summary>
        /// Dereferenced without a null check in Load and Serach, so it must be set before the form
        /// is shown.
        /// </summary>
        public MainHome MT;
        private ListViewColumnSorterClass lvwColumnSorter;
        /// <summary>
        /// Holds WorkGroupId values, which are the list item Names. SelectIt only appends to it, so
        /// the caller reads it after ShowDialog returns OK.
        /// </summary>
        public List<string> _SelectGroupList = new List<string>();

        public SelectWorkGroup()
        {
            this.InitializeComponent();
        }

        private void BtnOk_Click(object sender, EventArgs e)
        {
            this.SelectIt();
        }

        private void btn_Serach_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.Serach();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Walks up through PWorkGroupId recursively and joins names with a backslash, stopping at
        /// parent id "1". For example, B under A under "1" gives "A\B". If a parent id is not in
        /// the table, that level yields an empty string, so an orphaned A (parent "7") makes its
        /// child B come out as "\B".
        /// </summary>
        private string GetWorkGroupPath(DataRow dr, DataTable groupdt)
        {
            if (dr["PWorkGroupId"].ToString() == "1")
            {
                return dr["WorkGroupName"].ToString();
            }
            // The id is compared as a quoted string in the filter expression, so it matches the
            // text form of WorkGroupId.
            DataRow[] rowArray = groupdt.Select("WorkGroupId ='" + dr["PWorkGroupId"].ToString() + "'");
            if (rowArray.Length == 0)
            {
                return "";
            }
            return (this.GetWorkGroupPath(rowArray[0], groupdt) + @"\" + dr["WorkGroupName"].ToString());
        }

        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(SelectWorkGroup));
            this.btn_Serach = new LinkLabel();
            this.label4 = new Label();
            this.txt_Serach = new TextBox();
            this.listSearchList = new ListView();
            this.columnHeader0 = new ColumnHeader();
            this.panel2 = new Panel();
            this.label5 = new Label();
            this.BtnCancel = new BririTo.CysabexXPStyleButton();
            this.BtnOk = new BririTo.CysabexXPStyleButton();
            this.panel2.SuspendLayout();
            base.SuspendLayout();
            this.btn_Serach.AutoSize = true;
            this.btn_Serach.Location = new Point(0x175, 0x1b);
            this.btn_Serach.Name = "btn_Serach";
            this.btn_Serach.Size = new Size(0x1f, 13);
            this.btn_Serach.TabIndex = 0x2e;
            this.btn_Serach.TabStop = true;
            this.btn_Serach.Text = "查找";
            this.btn_Serach.MouseClick += new MouseEventHandler(this.btn_Serach_MouseClick);
            this.label4.AutoSize = true;
            this.label4.Location = new Point(2, 5);
            this.label4.Name = "label4";
            this.label4.Size = new Size(0x57, 13);
            this.label4.TabIndex = 40;
            this.label4.Text = "部门代码/名称:";
            this.txt_Serach.BorderStyle = BorderStyle.FixedSingle;
            this.txt_Serach.Location = new Point(5, 0x18);
            this.txt_Serach.Name = "txt_Serach";
            this.txt_Serach.Size = new Size(0x16a, 0x15);
            this.txt_Serach.TabIndex = 0x24;
            this.txt_Serach.KeyDown += new KeyEventHandler(this.txt_Serach_KeyDown);
            this.txt_Serach.KeyPress += new KeyPressEventHandler(this.txt_Serach_KeyPress);
            this.txt_Serach.Enter += new EventHandler(this.txt_Serach_Enter);
            this.listSearchList.AllowColumnReorder = true;
            this.listSearchList.BackColor = Color.White;
            this.listSearchList.BorderStyle = BorderStyle.FixedSingle;
            this.listSearchList.Columns.AddRange(new ColumnHeader[] { this.columnHeader0 });
            this.listSearchList.FullRowSelect = true;
            this.listSearchList.HideSelection = false;
            this.listSearchList.Location = new Point(5, 0x33);
            this.listSearchList.Name = "listSearchList";
            this.listSearchList.Size = new Size(0x1aa, 0xcf);
            this.listSearchList.TabIndex = 0x2b;
            this.listSearchList.UseCompatibleStateImageBehavior = false;
            this.listSearchList.View = View.Details;
            this.listSearchList.MouseDoubleClick += new MouseEventHandler(this.listSearchList_MouseDoubleClick);
            this.listSearchList.ColumnClick += new ColumnClickEventHandler(this.listSearchList_ColumnClick);
            this.columnHeader0.Text = "部门";
            this.columnHeader0.Width = 0x18e;
            this.panel2.BackgroundImage = (Image) manager.GetObject("panel2.BackgroundImage");
            this.panel2.Controls.Add(this.label5);
            this.panel2.Controls.Add(this.BtnCancel);
            this.panel2.Controls.Add(this.BtnOk);
            this.panel2.Dock = DockStyle.Bottom;
            this.panel2.Location = new Point(0, 0x105);
            this.panel2.Margin = new Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(0x1b3, 0x21);
            this.panel2.TabIndex = 0x2c;
            this.label5.AutoSize = true;
            this.label5.BackColor = Color.Transparent;
            this.label5.Enabled = false;
            this.label5.Location = new Point(11, 11);
            this.label5.Name = "label5";
            this.label5.Size = new Size(0xfb, 0x12);
            this.label5.TabIndex = 0x10;
            this.label5.Text = "提示: 使用Ctrl或Shift键配合鼠标可进行多选。";
            this.label5.UseCompatibleTextRendering = true;
            this.BtnCancel.BackColor = Color.FromArgb(0, 0xd4, 0xd0, 200);
            this.BtnCancel.DefaultScheme = true;
            this.BtnCancel.DialogResult = DialogResult.Cancel;
            this.BtnCancel.Hint = "";
            this.BtnCancel.Location = new Point(0x174, 4);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Scheme = BririTo.CysabexXPStyleButton.Schemes.Blue;
            this.BtnCancel.Size = new Size(0x3a, 0x1a);
            this.BtnCancel.TabIndex = 15;
            this.BtnCancel.Text = "取消";
            this.BtnOk.BackColor = Color.FromArgb(0, 0xd4, 0xd0, 200);
            this.BtnOk.DefaultScheme = true;
            this.BtnOk.DialogResult = DialogResult.None;
            this.BtnOk.Hint = "";
            this.BtnOk.Location = new Point(0x134, 4);
            this.BtnOk.Name = "BtnOk";
            this.BtnOk.Scheme = BririTo.CysabexXPStyleButton.Schemes.Blue;
            this.BtnOk.Size = new Size(0x3a, 0x1a);
            this.BtnOk.TabIndex = 14;
            this.BtnOk.Text = "确定";
            this.BtnOk.Click += new EventHandler(this.BtnOk_Click);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.BtnCancel;
            base.ClientSize = new Size(0x1b3, 0x126);
            base.Controls.Add(this.btn_Serach);
            base.Controls.Add(this.panel2);
            base.Controls.Add(this.label4);
            base.Controls.Add(this.txt_Serach);
            base.Controls.Add(this.listSearchList);
            base.Font = new Font("Tahoma", 8.25f);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.Icon = (Icon) manager.GetObject("$this.Icon");
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "SelectWorkGroup";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "查找部门";
            base.Load += new EventHandler(this.SelectWorkGroup_Load);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// A click on the column already sorted flips the direction; a click on any other column
        /// sorts it ascending. Sort() then reorders through the sorter attached in Load. Any
        /// exception is swallowed and the current order stays.
        /// </summary>
        private void listSearchList_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            try
            {
                if (e.Column == this.lvwColumnSorter.SortColumn)
                {
                    if (this.lvwColumnSorter.Order == SortOrder.Ascending)
                    {
                        this.lvwColumnSorter.Order = SortOrder.Descending;
                    }
                    else
                    {
                        this.lvwColumnSorter.Order = SortOrder.Ascending;
                    }
                }
                else
                {
                    this.lvwColumnSorter.SortColumn = e.Column;
                    this.lvwColumnSorter.Order = SortOrder.Ascending;
                }
                this.listSearchList.Sort();
            }
            catch
            {
            }
        }

        private void listSearchList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.SelectIt();
            }
        }

        /// <summary>
        /// With nothing selected this does nothing and the dialog stays open, because BtnOk's
        /// DialogResult is None and only this method sets OK.
        /// </summary>
        private void SelectIt()
        {
            if (this.listSearchList.SelectedItems.Count != 0)
            {
                foreach (ListViewItem item in this.listSearchList.SelectedItems)
                {
                    this._SelectGroupList.Add(item.Name);
                }
                base.DialogResult = DialogResult.OK;
            }
        }

        private void Serach()
        {
            try
            {
                ListViewItem[] items;
                // An empty box leaves the previous results in place rather than clearing them.
                if (this.txt_Serach.Text == "")
                {
                    return;
                }
                DataTable dataTable = this.MT.GetWorkGroupDataTable();
                if (dataTable == null)
                {
                    return;
                }
                System.Collections.Generic.Queue<ListViewItem> qlist = new System.Collections.Generic.Queue<ListViewItem>();
                // Doubling single quotes keeps the user's text inside the quoted literal of the
                // DataTable filter expression.
                string key = FindFriendPanel.EscapeLikeValue(this.txt_Serach.Text);
                DataRow[] rowArray = dataTable.Select("WorkGroupName Like '%" + key + "%' Or WorkGroupId Like '%" + key + "%'", "SortNum,WorkGroupName");
                // A scratch table is used only to re-sort the matches by their computed path,
                // which the source table has no column for.
                DataTable table = new DataTable("排序表");
                table.Columns.Add("ShowName");
                table.Columns.Add("ShowSort");
                table.Columns.Add("ShowID");
                for (int i = 0; i < rowArray.Length; i++)
                {
                    DataRow row = table.NewRow();
                    row["ShowName"] = this.GetWorkGroupPath(rowArray[i], dataTable);
                    row["ShowID"] = rowArray[i]["WorkGroupId"].ToString();
                    row["ShowSort"] = rowArray[i]["SortNum"].ToString();
                    table.Rows.Add(row);
                }
                // The columns were added without a type, so they hold strings and ShowSort
                // compares as text. Two rows with the same path therefore order "10" before "9".
                table.DefaultView.Sort = "ShowName,ShowSort";
                for (int j = 0; j < table.DefaultView.Count; j++)
                {
                    ListViewItem item = new ListViewItem();
                    // The id goes into Name and the path into Text, so SelectIt returns ids while
                    // the user sees paths.
                    item.Name = table.DefaultView[j]["ShowID"].ToString();
                    item.Text = table.DefaultView[j]["ShowName"].ToString();
                    item.ImageKey = "Group";
                    qlist.Enqueue(item);
                }
                table.Dispose();
                // Clearing first makes each search replace the old results. The queue is then
                // drained into an array so all items go in with a single AddRange.
                this.listSearchList.Items.Clear();
                items = new ListViewItem[qlist.Count];
                for (int k = 0; k < items.Length; k++)
                {
                    items[k] = qlist.Dequeue();
                }
                this.listSearchList.Items.AddRange(items);
            }
            catch (Exception exception)
            {
                // Failures are only logged; the dialog stays open.
                ClientStaticDataClass.LogWrite("搜索部门异常:" + exception.ToString());
            }
        }

        public void SetLanguage()
        {
            CysabexSetLanguage.SetControlText(this, 0x284);
            CysabexSetLanguage.SetControlText(this.btn_Serach, 0x28c);
            CysabexSetLanguage.SetControlText(this.label4, 0x28d);
            CysabexSetLanguage.SetControlText(this.label5, 0x28e);
            CysabexSetLanguage.SetControlText(this.listSearchList.Columns[0], 0xa9);
            CysabexSetLanguage.SetControlText(this.BtnOk, 0x10f);
            CysabexSetLanguage.SetControlText(this.BtnCancel, 0x110);
        }

        /// <summary>
        /// The sorter is created here, so column clicks depend on Load having run. SetLanguage is
        /// called only when the default language is not CH.
        /// </summary>
        private void SelectWorkGroup_Load(object sender, EventArgs e)
        {
            this.listSearchList.SmallImageList = this.MT.UsFaceSmallList;
            this.lvwColumnSorter = new ListViewColumnSorterClass();
            this.listSearchList.ListViewItemSorter = this.lvwColumnSorter;
            if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
            {
                this.SetLanguage();
            }
        }

        private void txt_Serach_Enter(object sender, EventArgs e)
        {
            ClientStaticDataClass.SetIMEInput(sender);
        }

        private void txt_Serach_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.Serach();
            }
        }

        /// <summary>
        /// Marking the carriage return as handled stops the text box from processing Enter further;
        /// KeyDown has already started the search.
        /// </summary>
        private void txt_Serach_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                e.Handled = true;
            }
        }

        private BririTo.CysabexXPStyleButton BtnCancel;
        private BririTo.CysabexXPStyleButton BtnOk;
        private ColumnHeader columnHeader0;
        private System.Windows.Forms.Label label4;
        private Label label5;
        private ListView listSearchList;
        private Panel panel2;
        private TextBox txt_Serach;
    }
}
