/*
 * Searches chat groups by the text in the search box and fills a detail list with one row per
 * match. From the selected row it opens either a group details dialog or a join request dialog.
 * Each row's Name holds the group id, which both follow-up actions read from the first selected
 * item and pass to the dialog they open. The caller must assign the owning window MT before the
 * form loads, because loading reads MT's image list and subscribes to its language event, and the
 * search, creator lookup and membership check also go through it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Xml.XPath;
using System.ComponentModel;
using BririTo;
using CysabexStudioClass;
using ObvoNo;
using PriteTix;
using BelreRio;
namespace SelnoRex
{
    public class FindMsgGroup : System.Windows.Forms.Form
    {
        /// <summary>
        /// Owning main window, set by the caller before the form is shown.
        /// </summary>
        public MainHome MT;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ListView listSearchList;
        private System.Windows.Forms.ColumnHeader columnHeader0;
        private System.Windows.Forms.LinkLabel btn_Serach;
        private System.Windows.Forms.Label label4;
        private BririTo.CysabexXPStyleButton BtnCancel;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox txt_Serach;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.LinkLabel link_ShowInfo;
        private System.Windows.Forms.LinkLabel link_AddToGroup;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;


        public FindMsgGroup()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Binds MT's small image list so the "Group1" image key on each row resolves. Controls are
        /// relabeled only when a non-default language is selected. The subscription means a later
        /// language switch also relabels this form while it is open.
        /// </summary>
        private void FindMsgGroup_Load(object sender, EventArgs e)
        {
            listSearchList.SmallImageList = MT.UsFaceSmallList;

            //设置语言
            if (CysabexSetLanguage._SelectDefaultLanguage != 0)
            {
                SetLanguage();
            }

            //设置语言
            MT.OnSetLanguage += new MainHome.OnSetLanguageHandler(MT_OnSetLanguage);
            this.FormClosed += delegate { MT.OnSetLanguage -= new MainHome.OnSetLanguageHandler(MT_OnSetLanguage); };
        }

        private void txt_Serach_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                DoSearch();
            }
        }

        private void btn_Serach_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) //是否左键
            {
                return;
            }

            DoSearch();
        }

        /// <summary>
        /// Clears the list first, so a null table leaves it empty instead of showing stale rows.
        /// Each row holds name, group id, creator, creation date and remark, which matches the
        /// visual column order 0, 3, 1, 2, 4 set in InitializeComponent. The creation time is
        /// parsed and shown as year-month-day only.
        /// </summary>
        private void DoSearch()
        {
            listSearchList.Items.Clear();

            DataTable myTable = ClientServerDataClass.ClientMsgGroupSearchList(txt_Serach.Text);
            if (myTable == null) return;
            for (int i = 0; i < myTable.Rows.Count; i++)
            {
                ListViewItem lvi = new ListViewItem();
                // The group id is stored in Name for later lookups and is also shown in the second
                // column.
                lvi.Name = myTable.Rows[i]["MsgGroupId"].ToString();
                lvi.Text = myTable.Rows[i]["MsgGroupName"].ToString();
                lvi.ImageKey = "Group1";
                lvi.SubItems.Add(lvi.Name);

                //创建人
                string createUser = myTable.Rows[i]["Creater"].ToString();
                // A creator found in the contact tree is shown as display name plus number, for
                // example name A and number 1001 give "A(1001)". Otherwise the raw value from the
                // row is shown.
                CysabexUserTreeNode myTrn = MT.FindTreeNode(createUser, 1);
                if (myTrn != null)
                {
                    createUser = myTrn._UserTName + "(" + myTrn._UserNo + ")";
                }
                lvi.SubItems.Add(createUser);

                //创建时间
                lvi.SubItems.Add(DateTime.Parse(myTable.Rows[i]["MsgGroupCreateTime"].ToString()).ToString("yyyy-MM-dd"));
                lvi.SubItems.Add(myTable.Rows[i]["MsgGroupRemark"].ToString());

                listSearchList.Items.Add(lvi);
            }
            // Disposed once every row is copied into list items.
            myTable.Dispose();
        }

        /// <summary>
        /// Needs a selection. The details dialog takes the row text as its title and the row's Name
        /// as the group id.
        /// </summary>
        private void link_ShowInfo_MouseClick(object sender, MouseEventArgs e)
        {
            if (listSearchList.SelectedItems.Count == 0)
            {
                return;
            }

            //显示详细资料窗口
            MsgGroupShowInfo mmm = new MsgGroupShowInfo();
            mmm.MT = MT;
            mmm.Text = listSearchList.SelectedItems[0].Text;
            mmm._MsgGroupId = listSearchList.SelectedItems[0].Name;
            mmm.ShowDialog();
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// A double-click goes straight to the join request, not to the details view.
        /// </summary>
        private void listSearchList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) //是否左键打开窗口,非左键 退出
            {
                return;
            }
            SendRequestAddToGroup();
        }

        //发送申请加入
        private void link_AddToGroup_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) //是否左键打开窗口,非左键 退出
            {
                return;
            }
            SendRequestAddToGroup();
        }

        /// <summary>
        /// Uses the first selected row. If MT already holds that group, the user is told they are a
        /// member and no request dialog opens. Otherwise the group id travels in the request form's
        /// Name property, which that form reads as its target group. This window is passed as owner
        /// so the request form centers over it.
        /// </summary>
        private void SendRequestAddToGroup()
        {
            if (listSearchList.SelectedItems.Count == 0)
            {
                return;
            }
            if (MT.msgGroupControl.GetMsgGroup(listSearchList.SelectedItems[0].Name) != null)
            {
                string mess = "您已经在当前群组中。";
                if (CysabexSetLanguage._SelectDefaultLanguage != 0)
                {
                    mess = CysabexSetLanguage.GetShowString(716);
                }
                CysabexStudioClass.Dialog.ShowMsgBox(mess, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            MsgGroupAddRequestForm mmm = new MsgGroupAddRequestForm();
            mmm.Name = listSearchList.SelectedItems[0].Name;
            mmm.MT = MT;
            mmm.Text = listSearchList.SelectedItems[0].Text;
            mmm.ShowDialog(this);
        }

        private void txt_Serach_Enter(object sender, EventArgs e)
        {
            //设置输入法
            ClientStaticDataClass.SetIMEInput(sender);
        }

        private void MT_OnSetLanguage(object sender, EventArgs e)
        {
            SetLanguage();
        }

        /// <summary>
        /// Column indexes follow the visual order, so index 1 is the group id column and index 3
        /// the date column. An exception stops relabeling silently, and any later controls keep
        /// their previous text.
        /// </summary>
        public void SetLanguage()
        {
            try
            {
                CysabexSetLanguage.SetControlText(this, 614);
                CysabexSetLanguage.SetControlText(groupBox1, 652);
                CysabexSetLanguage.SetControlText(label4, 711);
                CysabexSetLanguage.SetControlText(btn_Serach, 712);

                CysabexSetLanguage.SetControlText(listSearchList.Columns[0], 79);
                CysabexSetLanguage.SetControlText(listSearchList.Columns[1], 713);
                CysabexSetLanguage.SetControlText(listSearchList.Columns[2], 714);
                CysabexSetLanguage.SetControlText(listSearchList.Columns[3], 536);
                CysabexSetLanguage.SetControlText(listSearchList.Columns[4], 715);
                
                CysabexSetLanguage.SetControlText(link_ShowInfo, 120);
                CysabexSetLanguage.SetControlText(link_AddToGroup, 615);
                CysabexSetLanguage.SetControlText(BtnCancel, 223);
            }
            catch
            {
            }
        }

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FindMsgGroup));
            this.listSearchList = new System.Windows.Forms.ListView();
            this.columnHeader0 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.btn_Serach = new System.Windows.Forms.LinkLabel();
            this.label4 = new System.Windows.Forms.Label();
            this.BtnCancel = new BririTo.CysabexXPStyleButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.link_AddToGroup = new System.Windows.Forms.LinkLabel();
            this.link_ShowInfo = new System.Windows.Forms.LinkLabel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txt_Serach = new System.Windows.Forms.TextBox();
            this.panel2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // listSearchList
            // 
            this.listSearchList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.listSearchList.BackColor = System.Drawing.Color.White;
            this.listSearchList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listSearchList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader0,
            this.columnHeader3,
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader4});
            this.listSearchList.FullRowSelect = true;
            this.listSearchList.HideSelection = false;
            this.listSearchList.Location = new System.Drawing.Point(4, 69);
            this.listSearchList.Name = "listSearchList";
            this.listSearchList.Size = new System.Drawing.Size(665, 337);
            this.listSearchList.TabIndex = 46;
            this.listSearchList.UseCompatibleStateImageBehavior = false;
            this.listSearchList.View = System.Windows.Forms.View.Details;
            this.listSearchList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listSearchList_MouseDoubleClick);
            // 
            // columnHeader0
            // 
            this.columnHeader0.Text = "名称";
            this.columnHeader0.Width = 160;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "群组号码";
            this.columnHeader3.Width = 100;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "创建人";
            this.columnHeader1.Width = 100;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "日期";
            this.columnHeader2.Width = 100;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "说明";
            this.columnHeader4.Width = 200;
            // 
            // btn_Serach
            // 
            this.btn_Serach.AutoSize = true;
            this.btn_Serach.Location = new System.Drawing.Point(618, 35);
            this.btn_Serach.Name = "btn_Serach";
            this.btn_Serach.Size = new System.Drawing.Size(31, 13);
            this.btn_Serach.TabIndex = 46;
            this.btn_Serach.TabStop = true;
            this.btn_Serach.Text = "查找";
            this.btn_Serach.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btn_Serach_MouseClick);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(8, 17);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(87, 13);
            this.label4.TabIndex = 40;
            this.label4.Text = "群组代码/名称:";
            // 
            // BtnCancel
            // 
            this.BtnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnCancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.BtnCancel.DefaultScheme = true;
            this.BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.BtnCancel.Hint = "";
            this.BtnCancel.Location = new System.Drawing.Point(611, 4);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Scheme = BririTo.CysabexXPStyleButton.Schemes.WinXP_Office2003;
            this.BtnCancel.Size = new System.Drawing.Size(58, 26);
            this.BtnCancel.TabIndex = 15;
            this.BtnCancel.Text = "关闭";
            this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // panel2
            // 
            this.panel2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel2.BackgroundImage")));
            this.panel2.Controls.Add(this.link_AddToGroup);
            this.panel2.Controls.Add(this.link_ShowInfo);
            this.panel2.Controls.Add(this.BtnCancel);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 409);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(674, 33);
            this.panel2.TabIndex = 47;
            // 
            // link_AddToGroup
            // 
            this.link_AddToGroup.AutoSize = true;
            this.link_AddToGroup.BackColor = System.Drawing.Color.Transparent;
            this.link_AddToGroup.Cursor = System.Windows.Forms.Cursors.Hand;
            this.link_AddToGroup.ForeColor = System.Drawing.Color.Blue;
            this.link_AddToGroup.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.link_AddToGroup.Location = new System.Drawing.Point(93, 11);
            this.link_AddToGroup.Name = "link_AddToGroup";
            this.link_AddToGroup.Padding = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.link_AddToGroup.Size = new System.Drawing.Size(65, 13);
            this.link_AddToGroup.TabIndex = 49;
            this.link_AddToGroup.Text = "申请加入";
            this.link_AddToGroup.MouseClick += new System.Windows.Forms.MouseEventHandler(this.link_AddToGroup_MouseClick);
            // 
            // link_ShowInfo
            // 
            this.link_ShowInfo.AutoSize = true;
            this.link_ShowInfo.BackColor = System.Drawing.Color.Transparent;
            this.link_ShowInfo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.link_ShowInfo.ForeColor = System.Drawing.Color.Blue;
            this.link_ShowInfo.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.link_ShowInfo.Location = new System.Drawing.Point(6, 11);
            this.link_ShowInfo.Name = "link_ShowInfo";
            this.link_ShowInfo.Padding = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.link_ShowInfo.Size = new System.Drawing.Size(65, 13);
            this.link_ShowInfo.TabIndex = 48;
            this.link_ShowInfo.Text = "查看资料";
            this.link_ShowInfo.MouseClick += new System.Windows.Forms.MouseEventHandler(this.link_ShowInfo_MouseClick);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.btn_Serach);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.txt_Serach);
            this.groupBox1.Location = new System.Drawing.Point(4, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(665, 63);
            this.groupBox1.TabIndex = 45;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "查询";
            // 
            // txt_Serach
            // 
            this.txt_Serach.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_Serach.Location = new System.Drawing.Point(11, 33);
            this.txt_Serach.MaxLength = 50;
            this.txt_Serach.Name = "txt_Serach";
            this.txt_Serach.Size = new System.Drawing.Size(601, 21);
            this.txt_Serach.TabIndex = 36;
            this.txt_Serach.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_Serach_KeyDown);
            this.txt_Serach.Enter += new System.EventHandler(this.txt_Serach_Enter);
            // 
            // FindMsgGroup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.BtnCancel;
            this.ClientSize = new System.Drawing.Size(674, 442);
            this.Controls.Add(this.listSearchList);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FindMsgGroup";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "查找群组";
            this.Load += new System.EventHandler(this.FindMsgGroup_Load);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
