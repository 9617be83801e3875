using System;
using System.Drawing;
using System.Windows.Forms;
using BririTo;

namespace BririToExample
{
    /// <summary>
    /// Shows the BririTo controls that no program of the suite opens (closable tabs, multi-select
    /// tree, screenshot selector, the three unused form bases) beside the ones the client uses.
    /// </summary>
    public class ExampleForm : Form
    {
        public ExampleForm()
        {
            Text = "BririTo example";
            ClientSize = new Size(620, 420);
            StartPosition = FormStartPosition.Manual;
            Location = new Point(0, 0);

            CysabexMainMeun menu = new CysabexMainMeun { CysabexBackImage = Gradient(620, 24, Color.White, Color.LightSteelBlue) };
            ToolStripMenuItem open = new ToolStripMenuItem("Form bases");
            open.DropDownItems.Add("CysabexWindows", null, (s, e) => ShowBase(new BririTo.CysabexForm.CysabexWindows()));
            open.DropDownItems.Add("CysabexForm", null, (s, e) => ShowBase(new BririTo.CysabexForm.CysabexForm()));
            open.DropDownItems.Add("CysabexStudioForm", null, (s, e) => ShowBase(new BririTo.CysabexForm.CysabexStudioForm()));
            open.DropDownItems.Add("CysabexSuperWindows", null, (s, e) => ShowBase(new BririTo.CysabexForm.CysabexSuperWindows()));
            menu.Items.Add(open);

            CysabexImageFlowLayoutPanel bar = new CysabexImageFlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, CysabexBackImage = Gradient(8, 34, Color.AliceBlue, Color.LightSteelBlue) };
            CysabexColorProgressBar progress = new CysabexColorProgressBar { Maximum = 100, Value = 60, Margin = new Padding(6, 9, 6, 0) };
            CysabexXPStyleButton ok = new CysabexXPStyleButton { Text = "OK", Scheme = CysabexXPStyleButton.Schemes.OliveGreen, Size = new Size(75, 24), Hint = "XP style button" };
            ok.Click += (s, e) => progress.PerformStep();
            ContextMenuStrip sendMenu = new ContextMenuStrip();
            sendMenu.Items.Add("Enter sends");
            sendMenu.Items.Add("Ctrl+Enter sends");
            CysabexDropDownButton send = new CysabexDropDownButton { CysabexText = "Send", CysabexButtonWidth = 60, Size = new Size(78, 24), CysabexContextMenuStrip = sendMenu, BackColor = Color.Transparent, MouseLeaveImage = Gradient(78, 24, Color.White, Color.SkyBlue) };
            bar.Controls.Add(progress);
            bar.Controls.Add(ok);
            bar.Controls.Add(send);

            CysabexTabControlPro tabs = new CysabexTabControlPro { Dock = DockStyle.Fill };
            CysabexTabControlPage treePage = new CysabexTabControlPage { CaptionText = "Tree" };
            CysabexTabControlPage selectPage = new CysabexTabControlPage { CaptionText = "Select area" };
            CysabexTreeViewList tree = new CysabexTreeViewList { Dock = DockStyle.Fill, CysabexIsMultiSelect = true, ImageList = new ImageList() };
            TreeNode group = tree.Nodes.Add("Department (Ctrl/Shift to select many)");
            for (int i = 1; i <= 6; i++) group.Nodes.Add("User " + i);
            group.Expand();
            treePage.Controls.Add(tree);
            CysabexSelectAreas select = new CysabexSelectAreas { Dock = DockStyle.Fill, _IsShowDrawTools = false };
            select._TempImage = Gradient(600, 320, Color.LightYellow, Color.SteelBlue);
            select.OnOK += img => MessageBox.Show("Selected " + img.Width + "x" + img.Height);
            selectPage.Controls.Add(select);
            tabs.AddPage(treePage);
            tabs.AddPage(selectPage);
            tabs.OnActivedPageChanged += (s, e) => select.ShowBackImage();

            Controls.Add(tabs);
            Controls.Add(bar);
            Controls.Add(menu);
            MainMenuStrip = menu;
        }

        private static void ShowBase(Form f)
        {
            f.Text = f.GetType().Name;
            f.Show();
        }

        private static Bitmap Gradient(int w, int h, Color a, Color b)
        {
            Bitmap bmp = new Bitmap(w, h);
            using (Graphics g = Graphics.FromImage(bmp))
            using (System.Drawing.Drawing2D.LinearGradientBrush br = new System.Drawing.Drawing2D.LinearGradientBrush(new Rectangle(0, 0, w, h), a, b, 90f))
            {
                g.FillRectangle(br, 0, 0, w, h);
            }
            return bmp;
        }
    }

    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new ExampleForm());
        }
    }
}
