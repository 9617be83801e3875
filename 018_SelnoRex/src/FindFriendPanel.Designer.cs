namespace SelnoRex
{
    partial class FindFriendPanel
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.list_UserList = new System.Windows.Forms.ListView();
            this.userShowname = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // list_UserList
            // 
            this.list_UserList.BackColor = System.Drawing.Color.White;
            this.list_UserList.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.list_UserList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.userShowname});
            this.list_UserList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.list_UserList.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.list_UserList.FullRowSelect = true;
            this.list_UserList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.list_UserList.HideSelection = false;
            this.list_UserList.Location = new System.Drawing.Point(0, 0);
            this.list_UserList.Name = "list_UserList";
            this.list_UserList.Size = new System.Drawing.Size(230, 366);
            this.list_UserList.TabIndex = 6;
            this.list_UserList.UseCompatibleStateImageBehavior = false;
            this.list_UserList.View = System.Windows.Forms.View.Details;
            this.list_UserList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.list_UserList_MouseDoubleClick);
            this.list_UserList.Resize += new System.EventHandler(this.list_UserList_Resize);
            this.list_UserList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.list_UserList_KeyDown);
            // 
            // userShowname
            // 
            this.userShowname.Text = "";
            this.userShowname.Width = 200;
            // 
            // FindFriendPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.list_UserList);
            this.Name = "FindFriendPanel";
            this.Size = new System.Drawing.Size(230, 366);
            this.ResumeLayout(false);
        }

        public System.Windows.Forms.ListView list_UserList;
        private System.Windows.Forms.ColumnHeader userShowname;
    }
}
