/*
 * Builds the whole department tree with checkboxes and returns the checked nodes. On Load,
 * LoadWorkGroupList takes top-level rows (PWorkGroupId "1" or empty), GetWorkgroupTN attaches
 * their descendants recursively ordered by SortNum, and the finished roots are added through
 * Invoke, which also enables the search panel and hides the loading label. AfterCheck cascades a
 * node's check state to its descendants and keeps _SelectNodes in step. BtnOk copies those nodes'
 * Names and FullPaths into the two result lists. Search only selects and reveals the first match
 * and never checks it.
 */
namespace SelnoRex
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    public class SelectWorkGroup_Select : Form
    {
        private LinkLabel btn_Serach;
        private IContainer components;
        /// <summary>
        /// A WorkGroupId to select, expand and check once the tree loads; it must be set before the
        /// form is shown.
        /// </summary>
        public string _DefaultSelectedNodeName;
        public List<string> _SelectGroupList = new List<string>();
        public List<string> _SelectGroupNameList = new List<string>();
        /// <summary>
        /// Holds the currently checked nodes in the order they were checked, kept in step by
        /// AfterCheck and CheckNodes.
        /// </summary>
        public List<TreeNode> _SelectNodes = new List<TreeNode>();
        private ImageList imageList1;
        public MainHome MT;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel1;
        private TextBox txt_Serach;
        private TreeView treeWorkGroupList;

        public SelectWorkGroup_Select()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The Contains test keeps each node in the list once, although the check cascade can visit
        /// the same node several times.
        /// </summary>
        private void addto(TreeNode tn)
        {
            if (!this._SelectNodes.Contains(tn))
            {
                this._SelectNodes.Add(tn);
            }
        }

        /// <summary>
        /// With nothing checked the dialog stays open. Otherwise both result lists are rebuilt from
        /// scratch, in _SelectNodes order. FullPath joins the ancestor texts with the tree's path
        /// separator, so "Sales" under "HQ" gives "HQ\Sales".
        /// </summary>
        private void BtnOk_Click(object sender, EventArgs e)
        {
            if (this._SelectNodes.Count != 0)
            {
                this._SelectGroupList = new System.Collections.Generic.List<string>();
                this._SelectGroupNameList = new System.Collections.Generic.List<string>();
                foreach (TreeNode node in this._SelectNodes)
                {
                    this._SelectGroupList.Add(node.Name);
                    this._SelectGroupNameList.Add(node.FullPath);
                }
                base.DialogResult = DialogResult.OK;
            }
        }

        private void btn_Serach_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.Search();
        }

        /// <summary>
        /// Sets only the direct children of Stn. Deeper levels are still reached, because each
        /// Checked assignment raises AfterCheck for that child, which cascades again.
        /// </summary>
        private void CheckNodes(TreeNode Stn, bool check)
        {
            foreach (TreeNode node in Stn.Nodes)
            {
                node.Checked = check;
                if (node.Checked)
                {
                    this.addto(node);
                }
                else
                {
                    this._SelectNodes.Remove(node);
                }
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
        /// Depth-first, each child is attached and then filled before its next sibling. An
        /// exception is logged and leaves the subtree built only up to that point.
        /// </summary>
        private void GetWorkgroupTN(DataTable dt, TreeNode Gtn)
        {
            try
            {
                TreeNode node;
                DataRow[] rowArray = dt.Select("PWorkGroupId = '" + Gtn.Name + "'", "SortNum");
                for (int i = 0; i < rowArray.Length; i++)
                {
                    node = new TreeNode();
                    node.Name = rowArray[i]["WorkGroupId"].ToString();
                    node.Text = rowArray[i]["WorkGroupName"].ToString();
                    Gtn.Nodes.Add(node);
                    this.GetWorkgroupTN(dt, node);
                }
            }
            catch (Exception exception)
            {
                ClientStaticDataClass.LogWrite("加载子部门信息失败:" + exception.ToString());
            }
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager manager = new ComponentResourceManager(typeof(SelectWorkGroup_Select));
            this.panel2 = new Panel();
            this.BtnCancel = new BririTo.CysabexXPStyleButton();
            this.BtnOk = new BririTo.CysabexXPStyleButton();
            this.label1 = new Label();
            this.treeWorkGroupList = new TreeView();
            this.imageList1 = new ImageList(this.components);
            this.panel1 = new Panel();
            this.btn_Serach = new LinkLabel();
            this.label4 = new Label();
            this.txt_Serach = new TextBox();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            base.SuspendLayout();
            this.panel2.BackgroundImage = (Image) manager.GetObject("panel2.BackgroundImage");
            this.panel2.Controls.Add(this.BtnCancel);
            this.panel2.Controls.Add(this.BtnOk);
            this.panel2.Dock = DockStyle.Bottom;
            this.panel2.Location = new Point(0, 0x12b);
            this.panel2.Margin = new Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(0x1e4, 0x21);
            this.panel2.TabIndex = 0x2d;
            this.BtnCancel.BackColor = Color.FromArgb(0, 0xd4, 0xd0, 200);
            this.BtnCancel.DefaultScheme = true;
            this.BtnCancel.DialogResult = DialogResult.Cancel;
            this.BtnCancel.Hint = "";
            this.BtnCancel.Location = new Point(0x1a3, 4);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Scheme = BririTo.CysabexXPStyleButton.Schemes.Blue;
            this.BtnCancel.Size = new Size(0x3a, 0x1a);
            this.BtnCancel.TabIndex = 15;
            this.BtnCancel.Text = "取消";
            this.BtnOk.BackColor = Color.FromArgb(0, 0xd4, 0xd0, 200);
            this.BtnOk.DefaultScheme = true;
            this.BtnOk.DialogResult = DialogResult.None;
            this.BtnOk.Hint = "";
            this.BtnOk.Location = new Point(0x163, 4);
            this.BtnOk.Name = "BtnOk";
            this.BtnOk.Scheme = BririTo.CysabexXPStyleButton.Schemes.Blue;
            this.BtnOk.Size = new Size(0x3a, 0x1a);
            this.BtnOk.TabIndex = 14;
            this.BtnOk.Text = "确定";
            this.BtnOk.Click += new EventHandler(this.BtnOk_Click);
            this.label1.AutoSize = true;
            this.label1.Location = new Point(0xca, 0x8a);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x43, 13);
            this.label1.TabIndex = 0x30;
            this.label1.Text = "正在加载...";
            this.treeWorkGroupList.CheckBoxes = true;
            this.treeWorkGroupList.Dock = DockStyle.Fill;
            this.treeWorkGroupList.HideSelection = false;
            this.treeWorkGroupList.ImageIndex = 0;
            this.treeWorkGroupList.ImageList = this.imageList1;
            this.treeWorkGroupList.Location = new Point(0, 0x37);
            this.treeWorkGroupList.Name = "treeWorkGroupList";
            this.treeWorkGroupList.Scrollable = false;
            this.treeWorkGroupList.SelectedImageIndex = 0;
            this.treeWorkGroupList.Size = new Size(0x1e4, 0xf4);
            this.treeWorkGroupList.TabIndex = 0x31;
            this.treeWorkGroupList.AfterCheck += new TreeViewEventHandler(this.treeWorkGroupList_AfterCheck);
            this.imageList1.ImageStream = (ImageListStreamer) manager.GetObject("imageList1.ImageStream");
            this.imageList1.TransparentColor = Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Group");
            this.panel1.Controls.Add(this.btn_Serach);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.txt_Serach);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Enabled = false;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(0x1e4, 0x37);
            this.panel1.TabIndex = 0x32;
            this.btn_Serach.AutoSize = true;
            this.btn_Serach.Location = new Point(0x1b4, 0x1f);
            this.btn_Serach.Name = "btn_Serach";
            this.btn_Serach.Size = new Size(0x1f, 13);
            this.btn_Serach.TabIndex = 0x31;
            this.btn_Serach.TabStop = true;
            this.btn_Serach.Text = "查找";
            this.btn_Serach.LinkClicked += new LinkLabelLinkClickedEventHandler(this.btn_Serach_LinkClicked);
            this.label4.AutoSize = true;
            this.label4.Location = new Point(7, 8);
            this.label4.Name = "label4";
            this.label4.Size = new Size(0x57, 13);
            this.label4.TabIndex = 0x30;
            this.label4.Text = "部门代码/名称:";
            this.txt_Serach.BorderStyle = BorderStyle.FixedSingle;
            this.txt_Serach.Location = new Point(10, 0x1b);
            this.txt_Serach.Name = "txt_Serach";
            this.txt_Serach.Size = new Size(0x1a4, 0x15);
            this.txt_Serach.TabIndex = 0x2f;
            this.txt_Serach.KeyDown += new KeyEventHandler(this.txt_Serach_KeyDown);
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.BtnCancel;
            base.ClientSize = new Size(0x1e4, 0x14c);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.treeWorkGroupList);
            base.Controls.Add(this.panel2);
            base.Controls.Add(this.panel1);
            base.Font = new Font("Tahoma", 8.25f);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.Icon = (Icon) manager.GetObject("$this.Icon");
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "SelectWorkGroup_Select";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "选择部门";
            base.Load += new EventHandler(this.SelectWorkGroup_Select_Load);
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private void LoadWorkGroupList()
        {
            try
            {
                // The copy keeps node building independent of later changes to the table returned
                // by MT.
                DataTable dt = this.MT.GetWorkGroupDataTable().Copy();
                if (dt == null)
                {
                    return;
                }
                System.Collections.Generic.Queue<TreeNode> qlist = new System.Collections.Generic.Queue<TreeNode>();
                DataRow[] rowArray = dt.Select("PWorkGroupId = '1' Or PWorkGroupId = ''", "SortNum");
                for (int i = 0; i < rowArray.Length; i++)
                {
                    TreeNode item = new TreeNode();
                    item.Name = rowArray[i]["WorkGroupId"].ToString();
                    item.Text = rowArray[i]["WorkGroupName"].ToString();
                    qlist.Enqueue(item);
                    this.GetWorkgroupTN(dt, item);
                }
                // Invoke runs the adder on the thread owning the form and waits for it. The nodes
                // are built detached first, so the tree receives all roots in one AddRange.
                base.Invoke(new MyTreeViewAddTreeNodes(this.MyTreeViewAddTreeNodes_Fun), new object[] { qlist });
                if (this._DefaultSelectedNodeName == null)
                {
                    // The designer starts the tree with Scrollable false. Setting false and then
                    // true ensures the property really changes now that the nodes are present.
                    this.treeWorkGroupList.Scrollable = false;
                    this.treeWorkGroupList.Scrollable = true;
                    return;
                }
                // Find matches node Name, which holds WorkGroupId, and searches all levels.
                TreeNode[] nodeArray = this.treeWorkGroupList.Nodes.Find(this._DefaultSelectedNodeName, true);
                if (nodeArray.Length != 0)
                {
                    this.treeWorkGroupList.SelectedNode = nodeArray[0];
                    this.treeWorkGroupList.SelectedNode.ExpandAll();
                    // Setting Checked raises AfterCheck, so this node and all its descendants go
                    // into _SelectNodes.
                    this.treeWorkGroupList.SelectedNode.Checked = true;
                }
            }
            catch (Exception exception)
            {
                ClientStaticDataClass.LogWrite("加载部门信息失败:" + exception.ToString());
            }
            // Reached after the default selection and also after a logged exception, so scrolling
            // is turned on in every case except the early return, which does the same.
            this.treeWorkGroupList.Scrollable = false;
            this.treeWorkGroupList.Scrollable = true;
        }

        private void MyTreeViewAddTreeNodes_Fun(System.Collections.Generic.Queue<TreeNode> qlist)
        {
            TreeNode[] nodeArray = new TreeNode[qlist.Count];
            for (int i = 0; i < nodeArray.Length; i++)
            {
                nodeArray[i] = qlist.Dequeue();
            }
            this.treeWorkGroupList.Nodes.AddRange(nodeArray);
            // The search panel is disabled in the designer until the tree exists, because Search
            // looks nodes up in it.
            this.panel1.Enabled = true;
            this.label1.Visible = false;
        }

        public void SetLanguage()
        {
            CysabexSetLanguage.SetControlText(this, 270);
            CysabexSetLanguage.SetControlText(this.btn_Serach, 0x28c);
            CysabexSetLanguage.SetControlText(this.label4, 0x28d);
            CysabexSetLanguage.SetControlText(this.label1, 0x28f);
            CysabexSetLanguage.SetControlText(this.BtnOk, 0x10f);
            CysabexSetLanguage.SetControlText(this.BtnCancel, 0x110);
        }

        private void Search()
        {
            // An empty box becomes LIKE '%%', which matches every row, so the first row by SortNum
            // gets selected.
            DataTable dataTable = this.MT.GetWorkGroupDataTable().Copy();
            if (dataTable != null)
            {
                string key = FindFriendPanel.EscapeLikeValue(this.txt_Serach.Text);
                DataRow[] rowArray = dataTable.Select("WorkGroupName Like '%" + key + "%' Or WorkGroupId Like '%" + key + "%'", "SortNum,WorkGroupName");
                if (rowArray.Length != 0)
                {
                    TreeNode[] nodeArray = this.treeWorkGroupList.Nodes.Find(rowArray[0]["WorkGroupId"].ToString(), true);
                    if (nodeArray.Length != 0)
                    {
                        this.treeWorkGroupList.SelectedNode = nodeArray[0];
                        TreeNode parent;
                        // Expanding every ancestor makes the found node visible without expanding
                        // the node itself.
                        for (parent = this.treeWorkGroupList.SelectedNode.Parent; parent != null; parent = parent.Parent)
                        {
                            parent.Expand();
                        }
                    }
                }
            }
        }

        private void SelectWorkGroup_Select_Load(object sender, EventArgs e)
        {
            this.LoadWorkGroupList();
            this.txt_Serach.Focus();
            if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
            {
                this.SetLanguage();
            }
        }

        /// <summary>
        /// Assigning Checked on each child raises AfterCheck for that child, so the state spreads
        /// down the whole subtree. A checked child is then added or an unchecked one removed, and
        /// the Contains test in addto absorbs the repeat visits.
        /// </summary>
        private void treeWorkGroupList_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (e.Node.Checked)
            {
                this.addto(e.Node);
            }
            else
            {
                this._SelectNodes.Remove(e.Node);
            }
            foreach (TreeNode node in e.Node.Nodes)
            {
                node.Checked = e.Node.Checked;
                this.CheckNodes(node, e.Node.Checked);
                if (node.Checked)
                {
                    this.addto(node);
                }
                else
                {
                    this._SelectNodes.Remove(node);
                }
            }
        }

        private void txt_Serach_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.Search();
            }
        }

        private BririTo.CysabexXPStyleButton BtnCancel;
        private BririTo.CysabexXPStyleButton BtnOk;
        private System.Windows.Forms.Panel panel2;

        /// <summary>
        /// Matches MyTreeViewAddTreeNodes_Fun so LoadWorkGroupList can pass it to Invoke.
        /// </summary>
        public delegate void MyTreeViewAddTreeNodes(System.Collections.Generic.Queue<TreeNode> qlist);
    }
}
