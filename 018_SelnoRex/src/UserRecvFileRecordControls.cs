/*
 * Lists received-file records from the client database in a details ListView, one group per day,
 * and lets the user refresh, sort, open a save folder or delete a record. A refresh runs on a
 * background thread, guarded by IsLoading. The thread compares the shown items with a fresh table,
 * removes stale items, builds items for rows not yet shown, and hands them to the UI thread
 * through Invoke. The sorter is created in the Load handler and must exist before any column
 * click. Open and delete act only on the first selected item.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using CysabexStudioClass;
using CysabexStudioClass.Drawing;
using BririTo;

namespace SelnoRex
{
	public class UserRecvFileRecordControls : UserControl
	{
		/// <summary>
		/// Set while a refresh thread runs, so extra refresh requests are dropped rather than
		/// queued; LoadFileList_Fun clears it on every exit path.
		/// </summary>
		private bool IsLoading;

		private ListViewColumnSorterClass lvwColumnSorter;

		private System.ComponentModel.IContainer components;

		private CysabexImageFlowLayoutPanel cysabexImageFlowLayoutPanel1;

		private CysabexImageFlatPanel cysabexImageFlatPanel4;

		private ListView listFileList;

		private ImageList imageList1;

		private ColumnHeader columnHeader1;

		private ColumnHeader columnHeader2;

		private ContextMenuStrip MenuStripDocument;

		private ToolStripMenuItem 下载ToolStripMenuItem;

		private ToolStripSeparator toolStripSeparator23;

		private ToolStripMenuItem 刷新ToolStripMenuItem;

		private ToolStripSeparator toolStripSeparator1;

		private ToolStripMenuItem 删除ToolStripMenuItem;

		private ToolStripSeparator toolStripSeparator24;

		private ToolStripMenuItem 取消ToolStripMenuItem1;

		private ColumnHeader columnHeader3;

		private CysabexImageFlatPanel cysabexImageFlatPanel3;

		/// <summary>
		/// Lets the worker thread pass its finished queue to AddToListview on the UI thread.
		/// </summary>
		private delegate void MyAddToListview(Queue<ListViewItem> qlist);

		public UserRecvFileRecordControls()
		{
			this.InitializeComponent();
		}

		private void UserRecvFileRecordControls_Load(object sender, System.EventArgs e)
		{
			this.lvwColumnSorter = new ListViewColumnSorterClass();
			// Once assigned, the ListView uses this comparer for Sort() calls.
			this.listFileList.ListViewItemSorter = this.lvwColumnSorter;
			try
			{
				// Registers the "Folder" key that every item's ImageKey uses; if this fails, items
				// simply show no icon.
				this.imageList1.Images.Add("Folder", CysabexFileIcon.GetFolderIcon(CysabexFileIcon.IconSize.Large, CysabexFileIcon.FolderType.Open));
			}
			catch
			{
			}
		}

		public void ToolbarSetImage(Image img)
		{
			this.cysabexImageFlowLayoutPanel1.CysabexBackImage = img;
		}

		public void LoadFileList()
		{
			if (this.IsLoading)
			{
				return;
			}
			this.IsLoading = true;
			// A background thread keeps the database read off the UI thread and will not keep the
			// process alive at exit.
			new Thread(new ThreadStart(this.LoadFileList_Fun))
			{
				IsBackground = true
			}.Start();
		}

		private void LoadFileList_Fun()
		{
			try
			{
				DataTable dataTable = ClientUserDataBaseClass.RecvFileGetList();
				// A null table leaves the current list unchanged.
				if (dataTable == null)
				{
					this.IsLoading = false;
					return;
				}
				Queue<ListViewItem> queue = new Queue<ListViewItem>();
				// The ListView is read and changed only on its owning thread.
				base.Invoke(new MethodInvoker(delegate
				{
				// Matches each shown item to a row by FileId. For example, if A and B are shown
				// and the table holds B and C, then A is queued for removal, B's row is dropped,
				// and only C is added.
				foreach (ListViewItem listViewItem in this.listFileList.Items)
				{
					// Doubling single quotes keeps an id that contains a quote inside the filter's
					// string literal.
					DataRow[] array = dataTable.Select("FileId = '" + listViewItem.Name.Replace("'", "''") + "'");
					if (array.Length == 0)
					{
						queue.Enqueue(listViewItem);
					}
					else
					{
						array[0].Delete();
					}
				}
				// Commits the deletions so the matched rows leave Rows and the loop below sees
				// only unshown rows.
				dataTable.AcceptChanges();
				while (queue.Count > 0)
				{
					// Removal waits until after the enumeration, because changing Items inside the
					// foreach would break it.
					queue.Dequeue().Remove();
				}
				for (int i = 0; i < dataTable.Rows.Count; i++)
				{
					// Uses the day only as the group key, so all timestamps on one day share a
					// group; a parse failure jumps to the catch and nothing is added.
					string text = System.DateTime.Parse(dataTable.Rows[i]["FileDateTime"].ToString()).ToString("yyyy-MM-dd");
					// Returns null for an unknown key, so each day's group is created only once.
					ListViewGroup listViewGroup = this.listFileList.Groups[text];
					if (listViewGroup == null)
					{
						listViewGroup = new ListViewGroup();
						listViewGroup.Name = text;
						listViewGroup.Header = text;
						this.listFileList.Groups.Add(listViewGroup);
					}
					ListViewItem listViewItem2 = new ListViewItem();
					listViewItem2.Name = dataTable.Rows[i]["FileId"].ToString();
					listViewItem2.Text = dataTable.Rows[i]["FileName"].ToString();
					string userName = dataTable.Rows[i]["Sender"].ToString();
					userName = ClientStaticDataClass.GetUserName(userName);
					listViewItem2.SubItems.Add(userName);
					listViewItem2.SubItems.Add(dataTable.Rows[i]["SavePath"].ToString());
					listViewItem2.Group = listViewGroup;
					listViewItem2.ImageKey = "Folder";
					// The same queue, now empty after the removals, carries the new items.
					queue.Enqueue(listViewItem2);
				}
				}));
				// Invoke blocks until the UI thread has added the items, so IsLoading is cleared
				// only afterwards.
				base.Invoke(new UserRecvFileRecordControls.MyAddToListview(this.AddToListview), new object[]
				{
					queue
				});
			}
			catch
			{
			}
			this.IsLoading = false;
		}

		private void AddToListview(Queue<ListViewItem> qlist)
		{
			// Drains the queue into an array so all items are added in a single AddRange call.
			ListViewItem[] items = new ListViewItem[qlist.Count];
			for (int i = 0; i < items.Length; i++)
			{
				items[i] = qlist.Dequeue();
			}
			this.listFileList.Items.AddRange(items);
		}

		private void cysabexImageFlatPanel4_MouseClick(object sender, MouseEventArgs e)
		{
			this.LoadFileList();
		}

		private void 刷新ToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			this.LoadFileList();
		}

		private void listFileList_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			try
			{
				// A click on the current column flips the order; a click on another column starts
				// it ascending.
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
				this.listFileList.Sort();
			}
			catch
			{
			}
		}

		private void 下载ToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			this.open();
		}

		private void listFileList_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			this.open();
		}

		private void open()
		{
			try
			{
				if (this.listFileList.SelectedItems.Count == 0)
				{
					return;
				}
				// Sub-item 2 holds SavePath; the shell opens that folder, and a missing path is
				// silently ignored.
				System.Diagnostics.Process.Start(this.listFileList.SelectedItems[0].SubItems[2].Text);
			}
			catch
			{
			}
		}

		private void cysabexImageFlatPanel3_MouseClick(object sender, MouseEventArgs e)
		{
			// The toolbar button reuses the menu handler, including its confirmation.
			this.删除ToolStripMenuItem_Click(this.删除ToolStripMenuItem, new System.EventArgs());
		}

		private void 删除ToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (this.listFileList.SelectedItems.Count == 0)
				{
					return;
				}
				string showString = "是否删除当前收藏？";
				string showString2 = "删除失败！";
				// The built-in texts apply unless another language is selected.
				if (CysabexSetLanguage._SelectDefaultLanguage != CysabexLanguage.Chinese_CHS)
				{
					showString = CysabexSetLanguage.GetShowString(205);
					showString2 = CysabexSetLanguage.GetShowString(196);
				}
				if (Dialog.ShowMsgBox(showString, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				{
					return;
				}
				// The database record goes first; the item is removed only if that succeeds, so a
				// failure leaves the row visible.
				if (!ClientUserDataBaseClass.RecvFileDelete(this.listFileList.SelectedItems[0].Name))
				{
					Dialog.ShowMsgBox(showString2, MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return;
				}
				this.listFileList.SelectedItems[0].Remove();
			}
			catch
			{
			}
		}

		public void SetLanguage()
		{
			CysabexSetLanguage.SetControlText(this.下载ToolStripMenuItem, 379);
			CysabexSetLanguage.SetControlText(this.刷新ToolStripMenuItem, 62);
			CysabexSetLanguage.SetControlText(this.删除ToolStripMenuItem, 104);
			CysabexSetLanguage.SetControlText(this.取消ToolStripMenuItem1, 105);
			CysabexSetLanguage.SetControlText(this.listFileList.Columns[0], 79);
			CysabexSetLanguage.SetControlText(this.listFileList.Columns[1], 138);
			CysabexSetLanguage.SetControlText(this.listFileList.Columns[2], 12);
		}

		public void LoadButtonImage(string path)
		{
			// Path is concatenated directly, so it must end with a separator.
			this.cysabexImageFlatPanel4.BackgroundImage = CysabexImageClass.SetButtonImage(this.cysabexImageFlatPanel4.BackgroundImage, path + "file-Refresh.png");
			this.cysabexImageFlatPanel3.BackgroundImage = CysabexImageClass.SetButtonImage(this.cysabexImageFlatPanel3.BackgroundImage, path + "file-Delete.png");
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelnoRex.UserRecvFileRecordControls));
			this.cysabexImageFlowLayoutPanel1 = new BririTo.CysabexImageFlowLayoutPanel();
			this.cysabexImageFlatPanel4 = new BririTo.CysabexImageFlatPanel();
			this.cysabexImageFlatPanel3 = new BririTo.CysabexImageFlatPanel();
			this.listFileList = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.MenuStripDocument = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.下载ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator23 = new System.Windows.Forms.ToolStripSeparator();
			this.刷新ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.删除ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator24 = new System.Windows.Forms.ToolStripSeparator();
			this.取消ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.cysabexImageFlowLayoutPanel1.SuspendLayout();
			this.MenuStripDocument.SuspendLayout();
			base.SuspendLayout();
			this.cysabexImageFlowLayoutPanel1.Controls.Add(this.cysabexImageFlatPanel4);
			this.cysabexImageFlowLayoutPanel1.Controls.Add(this.cysabexImageFlatPanel3);
			this.cysabexImageFlowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.cysabexImageFlowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.cysabexImageFlowLayoutPanel1.Name = "cysabexImageFlowLayoutPanel1";
			this.cysabexImageFlowLayoutPanel1.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
			this.cysabexImageFlowLayoutPanel1.CysabexBackImage = (System.Drawing.Image)resources.GetObject("cysabexImageFlowLayoutPanel1.CysabexBackImage");
			this.cysabexImageFlowLayoutPanel1.Size = new System.Drawing.Size(364, 26);
			this.cysabexImageFlowLayoutPanel1.TabIndex = 23;
			this.cysabexImageFlatPanel4.BackColor = System.Drawing.Color.Transparent;
			this.cysabexImageFlatPanel4.BackgroundImage = (System.Drawing.Image)resources.GetObject("cysabexImageFlatPanel4.BackgroundImage");
			this.cysabexImageFlatPanel4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.cysabexImageFlatPanel4.Location = new System.Drawing.Point(3, 1);
			this.cysabexImageFlatPanel4.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.cysabexImageFlatPanel4.Name = "cysabexImageFlatPanel4";
			this.cysabexImageFlatPanel4.CysabexBackImage = null;
			this.cysabexImageFlatPanel4.CysabexBorderColor = System.Drawing.Color.DodgerBlue;
			this.cysabexImageFlatPanel4.Size = new System.Drawing.Size(24, 24);
			this.cysabexImageFlatPanel4.TabIndex = 8;
			this.cysabexImageFlatPanel4.MouseClick += new System.Windows.Forms.MouseEventHandler(this.cysabexImageFlatPanel4_MouseClick);
			this.cysabexImageFlatPanel3.BackColor = System.Drawing.Color.Transparent;
			this.cysabexImageFlatPanel3.BackgroundImage = (System.Drawing.Image)resources.GetObject("cysabexImageFlatPanel3.BackgroundImage");
			this.cysabexImageFlatPanel3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.cysabexImageFlatPanel3.Location = new System.Drawing.Point(33, 1);
			this.cysabexImageFlatPanel3.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.cysabexImageFlatPanel3.Name = "cysabexImageFlatPanel3";
			this.cysabexImageFlatPanel3.CysabexBackImage = null;
			this.cysabexImageFlatPanel3.CysabexBorderColor = System.Drawing.Color.DodgerBlue;
			this.cysabexImageFlatPanel3.Size = new System.Drawing.Size(24, 24);
			this.cysabexImageFlatPanel3.TabIndex = 9;
			this.cysabexImageFlatPanel3.MouseClick += new System.Windows.Forms.MouseEventHandler(this.cysabexImageFlatPanel3_MouseClick);
			this.listFileList.AllowColumnReorder = true;
			this.listFileList.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.listFileList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[]
			{
				this.columnHeader1,
				this.columnHeader2,
				this.columnHeader3
			});
			this.listFileList.ContextMenuStrip = this.MenuStripDocument;
			this.listFileList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listFileList.FullRowSelect = true;
			this.listFileList.HideSelection = false;
			this.listFileList.Location = new System.Drawing.Point(0, 26);
			this.listFileList.Name = "listFileList";
			this.listFileList.Size = new System.Drawing.Size(364, 454);
			this.listFileList.SmallImageList = this.imageList1;
			this.listFileList.TabIndex = 24;
			this.listFileList.UseCompatibleStateImageBehavior = false;
			this.listFileList.View = System.Windows.Forms.View.Details;
			this.listFileList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listFileList_MouseDoubleClick);
			this.listFileList.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listFileList_ColumnClick);
			this.columnHeader1.Text = "名称";
			this.columnHeader1.Width = 120;
			this.columnHeader2.Text = "发送人";
			this.columnHeader2.Width = 120;
			this.columnHeader3.Text = "存放路径";
			this.columnHeader3.Width = 100;
			this.MenuStripDocument.Items.AddRange(new System.Windows.Forms.ToolStripItem[]
			{
				this.下载ToolStripMenuItem,
				this.toolStripSeparator23,
				this.刷新ToolStripMenuItem,
				this.toolStripSeparator1,
				this.删除ToolStripMenuItem,
				this.toolStripSeparator24,
				this.取消ToolStripMenuItem1
			});
			this.MenuStripDocument.Name = "MenuStripDocument";
			this.MenuStripDocument.Size = new System.Drawing.Size(120, 110);
			this.下载ToolStripMenuItem.Name = "下载ToolStripMenuItem";
			this.下载ToolStripMenuItem.Size = new System.Drawing.Size(119, 22);
			this.下载ToolStripMenuItem.Text = "打开文件夹";
			this.下载ToolStripMenuItem.Click += new System.EventHandler(this.下载ToolStripMenuItem_Click);
			this.toolStripSeparator23.Name = "toolStripSeparator23";
			this.toolStripSeparator23.Size = new System.Drawing.Size(116, 6);
			this.刷新ToolStripMenuItem.Image = (System.Drawing.Image)resources.GetObject("刷新ToolStripMenuItem.Image");
			this.刷新ToolStripMenuItem.Name = "刷新ToolStripMenuItem";
			this.刷新ToolStripMenuItem.Size = new System.Drawing.Size(119, 22);
			this.刷新ToolStripMenuItem.Text = "刷新";
			this.刷新ToolStripMenuItem.Click += new System.EventHandler(this.刷新ToolStripMenuItem_Click);
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(116, 6);
			this.删除ToolStripMenuItem.Image = (System.Drawing.Image)resources.GetObject("删除ToolStripMenuItem.Image");
			this.删除ToolStripMenuItem.Name = "删除ToolStripMenuItem";
			this.删除ToolStripMenuItem.Size = new System.Drawing.Size(119, 22);
			this.删除ToolStripMenuItem.Text = "删除       ";
			this.删除ToolStripMenuItem.Click += new System.EventHandler(this.删除ToolStripMenuItem_Click);
			this.toolStripSeparator24.Name = "toolStripSeparator24";
			this.toolStripSeparator24.Size = new System.Drawing.Size(116, 6);
			this.取消ToolStripMenuItem1.Name = "取消ToolStripMenuItem1";
			this.取消ToolStripMenuItem1.Size = new System.Drawing.Size(119, 22);
			this.取消ToolStripMenuItem1.Text = "取消";
			this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.Controls.Add(this.listFileList);
			base.Controls.Add(this.cysabexImageFlowLayoutPanel1);
			base.Font = new System.Drawing.Font("Tahoma", 8.25f);
			base.Name = "UserRecvFileRecordControls";
			base.Size = new System.Drawing.Size(364, 480);
			base.Load += new System.EventHandler(this.UserRecvFileRecordControls_Load);
			this.cysabexImageFlowLayoutPanel1.ResumeLayout(false);
			this.MenuStripDocument.ResumeLayout(false);
			base.ResumeLayout(false);
		}
	}
}
