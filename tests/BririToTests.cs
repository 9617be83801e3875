using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BririTo;
using BririTo.CysabexForm;
using ObvoNo;
using Xunit;

namespace SelnoRex.Tests
{
    // Creates forms and controls: run under xvfb-run.
    public class BririToTests
    {
        internal static Control Find(Control root, string name)
        {
            foreach (Control c in root.Controls)
            {
                if (c.Name == name) return c;
                Control r = Find(c, name);
                if (r != null) return r;
            }
            return null;
        }

        // Calls a control's protected On* method, as the message loop does for a real event.
        internal static void Raise(Control c, string method, EventArgs e)
        {
            c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, new[] { e.GetType() }, null)
                .Invoke(c, new object[] { e });
        }

        internal static MouseEventArgs Left(int x, int y, int clicks = 1)
        {
            return new MouseEventArgs(MouseButtons.Left, clicks, x, y, 0);
        }

        internal static void Pump(int ms)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        internal static void PumpUntil(Func<bool> done, int ms)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        internal static Form Show(Control c, int w, int h)
        {
            Form f = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(0, 0), Size = new Size(w, h) };
            c.Dock = DockStyle.Fill;
            f.Controls.Add(c);
            f.Show();
            Pump(200);
            return f;
        }

        // Answers the next file dialog with the given name, as a user typing it and pressing Save.
        private static void AnswerSaveDialog(string path)
        {
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 200 };
            t.Tick += (s, e) =>
            {
                foreach (Form of in Application.OpenForms)
                {
                    FileDialog owner = of.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(of) as FileDialog;
                    if (owner == null) continue;
                    t.Stop();
                    ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner)).Text = path;
                    ((Button)typeof(FileDialog).GetField("openSaveButton", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner)).PerformClick();
                    return;
                }
            };
            t.Start();
        }

        private static Bitmap Solid(int w, int h, Color c)
        {
            Bitmap b = new Bitmap(w, h);
            using (Graphics g = Graphics.FromImage(b)) g.Clear(c);
            return b;
        }

        private class ClosableWindow : CysabexWindows
        {
            public int CloseFormCalls;
            public override void Close_Form() { CloseFormCalls++; }
        }

        [Fact]
        public void Windows_CaptionControlBoxAndFrame()
        {
            ClosableWindow w = new ClosableWindow { StartPosition = FormStartPosition.Manual, Location = new Point(10, 10), Size = new Size(300, 200) };
            w.CysabexAngleTopLeftImage = w.CysabexAngleTopRightImage = w.CysabexAngleBottomLeftImage = w.CysabexAngleBottomRightImage = Solid(6, 6, Color.Red);
            w.CysabexBorderLeftImage = w.CysabexBorderRightImage = w.CysabexBorderTopImage = w.CysabexBorderBottomImage = Solid(2, 2, Color.Blue);
            w.CysabexFormMinIsHide = true;
            try
            {
                w.Show();
                Pump(200);
                w.Text = "Caption";
                Assert.Equal("Caption", Find(w, "labText").Text);

                Bitmap shot = new Bitmap(w.Width, w.Height);
                w.DrawToBitmap(shot, new Rectangle(0, 0, w.Width, w.Height));
                Assert.Equal(Color.Red.ToArgb(), shot.GetPixel(1, w.Height - 2).ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), shot.GetPixel(0, w.Height / 2).ToArgb());

                // minimize hides the window; close goes to Close_Form while closing is refused
                Raise(Find(w, "btnMin"), "OnMouseClick", Left(3, 3));
                Assert.False(w.Visible);
                w.Visible = true;
                w.CysabexIsClose = false;
                Raise(Find(w, "btnClose"), "OnMouseClick", Left(3, 3));
                Assert.Equal(1, w.CloseFormCalls);
                Assert.False(w.IsDisposed);
                w.CysabexIsClose = true;
                Raise(Find(w, "btnClose"), "OnMouseClick", Left(3, 3));
                Assert.True(w.IsDisposed);
            }
            finally
            {
                w.Dispose();
            }
        }

        [Fact]
        public void Windows_CaptionDragMovesWindowAndSnapsToTop()
        {
            CysabexWindows w = new CysabexWindows { StartPosition = FormStartPosition.Manual, Location = new Point(100, 50), Size = new Size(300, 200) };
            try
            {
                w.Show();
                Pump(200);
                Control caption = Find(w, "panCaption");
                Raise(caption, "OnMouseDown", Left(50, 10));
                Raise(caption, "OnMouseMove", Left(80, 25));
                Assert.Equal(new Point(130, 65), w.Location);
                Assert.False(w.IsMoving);

                w.Is_AutoHide = true;
                Raise(caption, "OnMouseDown", Left(50, 10));
                Raise(caption, "OnMouseMove", Left(50, -52));
                Assert.Equal(0, w.Top);
            }
            finally
            {
                w.Dispose();
            }
        }

        [Fact]
        public void DrawingPanel_PenShapeTextUndoRedoSaveAsOk()
        {
            CysabexDrawingPanel dp = new CysabexDrawingPanel();
            Form f = Show(dp, 600, 500);
            string path = Path.Combine(Path.GetTempPath(), "bririto_saveas.jpg");
            File.Delete(path);
            try
            {
                dp.SourceImage = Solid(300, 200, Color.White);
                Control board = Find(dp, "Panel_Image");
                // pen (tool 0): a stroke from (20,50) to (120,50)
                dp.SetTools(0);
                Raise(board, "OnMouseDown", Left(20, 50));
                for (int x = 20; x <= 120; x += 10) Raise(board, "OnMouseMove", Left(x, 50, 0));
                Raise(board, "OnMouseUp", Left(120, 50));
                Assert.Equal(Color.Red.ToArgb(), ((Bitmap)dp.DestImage).GetPixel(70, 50).ToArgb());
                // rectangle (tool 2) from (150,100) to (250,180)
                dp.SetTools(2);
                Raise(board, "OnMouseDown", Left(150, 100));
                Raise(board, "OnMouseMove", Left(250, 180, 0));
                Raise(board, "OnMouseUp", Left(250, 180));
                Assert.Equal(Color.Red.ToArgb(), ((Bitmap)dp.DestImage).GetPixel(152, 140).ToArgb());
                // undo drops the rectangle, redo brings it back
                Raise(Find(dp, "btn_Undo"), "OnMouseClick", Left(1, 1));
                Assert.Equal(Color.White.ToArgb(), ((Bitmap)dp.DestImage).GetPixel(152, 140).ToArgb());
                Assert.Equal(Color.Red.ToArgb(), ((Bitmap)dp.DestImage).GetPixel(70, 50).ToArgb());
                Raise(Find(dp, "btn_Redo"), "OnMouseClick", Left(1, 1));
                Assert.Equal(Color.Red.ToArgb(), ((Bitmap)dp.DestImage).GetPixel(152, 140).ToArgb());
                // text (tool 3): a box opens where clicked and its text is drawn in
                dp.SetTools(3);
                Raise(board, "OnMouseDown", Left(30, 120));
                Find(dp, "Panel_Drawing").Controls.OfType<TextBox>().Single().Text = "HELLO";
                Bitmap withText = (Bitmap)dp.DestImage;
                Assert.Contains(Enumerable.Range(30, 80), x => withText.GetPixel(x, 128).ToArgb() != Color.White.ToArgb());

                AnswerSaveDialog(path);
                Raise(Find(dp, "btn_SaveAs"), "OnMouseClick", Left(1, 1));
                Assert.True(File.Exists(path));

                bool ok = false;
                dp.OnOK += () => ok = true;
                Raise(board, "OnMouseDoubleClick", Left(10, 10, 2));
                Assert.True(ok);

                // a panel with no image has nothing to save: the user is told so
                CysabexDrawingPanel empty = new CysabexDrawingPanel();
                Form f2 = Show(empty, 300, 200);
                string told = null;
                System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 200 };
                t.Tick += (s, e) =>
                {
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(o => o.GetType().Name == "MessageBoxForm");
                    if (box == null) return;
                    t.Stop();
                    told = box.Text;
                    box.Close();
                };
                t.Start();
                AnswerSaveDialog(path + ".empty.jpg");
                Raise(Find(empty, "btn_SaveAs"), "OnMouseClick", Left(1, 1));
                t.Stop();
                f2.Dispose();
                Assert.NotNull(told);
            }
            finally
            {
                f.Dispose();
                File.Delete(path);
            }
        }

        [Fact]
        public void SelectAreas_DragSelectsMarkupAndOkCancel()
        {
            CysabexSelectAreas sa = new CysabexSelectAreas { _IsShowDrawTools = false };
            Bitmap screen = Solid(500, 400, Color.White);
            using (Graphics g = Graphics.FromImage(screen)) g.FillRectangle(Brushes.Blue, 100, 100, 100, 80);
            sa._TempImage = screen;
            Form f = Show(sa, 500, 400);
            try
            {
                sa.ShowBackImage();
                Raise(sa, "OnMouseDown", Left(100, 100));
                Raise(sa, "OnMouseMove", Left(200, 180, 0));
                Pump(200); // the drag is applied on a worker thread
                Raise(sa, "OnMouseUp", Left(200, 180));
                Assert.True(sa.IsSelectImage);
                Assert.Equal(new Rectangle(100, 100, 100, 80), sa.GetSelectAres());
                Image got = null;
                sa.OnOK += i => got = i;
                Raise(Find(sa, "panel11"), "OnMouseClick", Left(1, 1));
                Assert.Equal(new Size(100, 80), got.Size);
                Assert.Equal(Color.Blue.ToArgb(), ((Bitmap)got).GetPixel(50, 40).ToArgb());

                // rectangle tool inside the selection, burnt into the picture on mouse up
                Raise(Find(sa, "panel6"), "OnMouseClick", Left(1, 1));
                Control sel = Find(sa, "selectPanel");
                Raise(sel, "OnMouseDown", Left(10, 10));
                Raise(sel, "OnMouseMove", Left(60, 50, 0));
                Raise(sel, "OnMouseUp", Left(60, 50));
                Raise(Find(sa, "panel11"), "OnMouseClick", Left(1, 1));
                Assert.Equal(Color.Red.ToArgb(), ((Bitmap)got).GetPixel(11, 30).ToArgb());

                bool cancelled = false;
                sa.OnCancel += () => cancelled = true;
                Raise(Find(sa, "panel10"), "OnMouseClick", Left(1, 1));
                Assert.True(cancelled);
            }
            finally
            {
                f.Dispose();
            }
        }

        [Fact]
        public void TabControl_ActivatesAndClosesPagesByTheirTabs()
        {
            CysabexTabControlPro tabs = new CysabexTabControlPro();
            Form f = Show(tabs, 500, 300);
            try
            {
                CysabexTabControlPage[] pages = { new CysabexTabControlPage { CaptionText = "A" }, new CysabexTabControlPage { CaptionText = "B" }, new CysabexTabControlPage { CaptionText = "C" } };
                foreach (CysabexTabControlPage p in pages) tabs.AddPage(p);
                Assert.Same(pages[0], tabs.ActivePage);
                object changed = null;
                tabs.OnActivedPageChanged += (s, e) => changed = s;
                Control[] labels = Find(tabs, "pan_Caption").Controls.Cast<Control>().Where(c => c.Controls.Count == 3).ToArray();
                Control tabB = labels.Single(l => l.Controls[0].Text == "B");
                Raise(tabB.Controls[0], "OnClick", EventArgs.Empty);
                Assert.Same(pages[1], changed);
                Assert.Equal(1, tabs.SelectedIndex);

                // the close button asks PageClosing first; a cancel keeps the page
                bool cancel = true;
                tabs.PageClosing += (s, e) => e.Cancel = cancel;
                Raise(tabB.Controls[2], "OnClick", EventArgs.Empty);
                Assert.Equal(3, tabs.Pages.Count);
                cancel = false;
                Raise(tabB.Controls[2], "OnClick", EventArgs.Empty);
                Assert.Equal(new[] { "A", "C" }, tabs.Pages.Select(p => p.CaptionText));
                Assert.True(pages[1].IsDisposed);
                Assert.Same(pages[0], tabs.ActivePage);
            }
            finally
            {
                f.Dispose();
            }
        }

        [Fact]
        public void TreeViewList_PaintsAndMultiSelectsWithCtrlAndShift()
        {
            CysabexTreeViewList tree = new CysabexTreeViewList { CysabexIsMultiSelect = true, ImageList = new ImageList() };
            TreeNode parent = tree.Nodes.Add("group");
            TreeNode[] leaves = Enumerable.Range(0, 5).Select(i => parent.Nodes.Add("user" + i)).ToArray();
            parent.Expand();
            int paints = 0;
            tree.Paint += (s, e) => paints++;
            Form f = Show(tree, 300, 300);
            try
            {
                tree.Refresh();
                Pump(100);
                Assert.True(paints > 0);

                tree.SelectedNode = leaves[0];
                Raise(tree, "OnKeyDown", new KeyEventArgs(Keys.ControlKey | Keys.Control));
                tree.SelectedNode = leaves[2];
                Raise(tree, "OnKeyUp", new KeyEventArgs(Keys.ControlKey));
                Assert.Equal(new[] { leaves[0], leaves[2] }, tree.CysabexSelectedNodes);
                Assert.Equal(SystemColors.Highlight, leaves[2].BackColor);

                Raise(tree, "OnKeyDown", new KeyEventArgs(Keys.ShiftKey | Keys.Shift));
                tree.SelectedNode = leaves[4];
                Raise(tree, "OnKeyUp", new KeyEventArgs(Keys.ShiftKey));
                Assert.Equal(new[] { leaves[0], leaves[2], leaves[3], leaves[4] }, tree.CysabexSelectedNodes);

                tree.SelectedNode = leaves[1];
                Assert.Equal(new[] { leaves[1] }, tree.CysabexSelectedNodes);
            }
            finally
            {
                f.Dispose();
            }
        }

        [Fact]
        public void ColorProgressBar_ValueStepAndMarquee()
        {
            CysabexColorProgressBar bar = new CysabexColorProgressBar { Dock = DockStyle.None, Size = new Size(202, 16) };
            Form f = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(0, 0), Size = new Size(300, 100) };
            f.Controls.Add(bar);
            f.Show();
            Pump(100);
            bool check = Control.CheckForIllegalCrossThreadCalls;
            try
            {
                Control fill = Find(bar, "panel_ProgressBar");
                bar.Maximum = 200;
                bar.Value = 50;
                Assert.Equal(50, fill.Width);
                bar.Step = 100;
                bar.PerformStep();
                Assert.Equal(150UL, bar.Value);
                Assert.Equal(150, fill.Width);
                bar.Value = 500; // above Maximum: back to 0
                Assert.Equal(0, fill.Width);

                bar.MarqueeSpeed = 20;
                // the marquee's worker must move the block on the window's thread
                Control.CheckForIllegalCrossThreadCalls = true;
                bar.Style = ProgressBarStyle.Marquee;
                Pump(300);
                Assert.Equal(bar.Width / 5, fill.Width);
                int left = fill.Left;
                Pump(200);
                Assert.NotEqual(left, fill.Left);
                bar.Style = ProgressBarStyle.Blocks;
            }
            finally
            {
                Control.CheckForIllegalCrossThreadCalls = check;
                f.Dispose();
            }
        }

        [Fact]
        public void SuperBoxPro_BuildsFileAndCommandLinksAndRaisesImageMenuEvents()
        {
            CysabexSuperBoxPro box = new CysabexSuperBoxPro();
            Form f = Show(box, 400, 300);
            try
            {
                // Mono has no browser engine: the control's own code still runs up to the
                // browser document and hands back the ids the chat forms keep.
                string recvId = box.CysabexInsertRecvFile("Alice", "a.txt", "2048", "F1");
                Assert.Equal(32, recvId.Length);
                Assert.Equal("C1", box.CysabexInsertSendFile("Bob", "b.txt", "C1", true, "3145728"));
                Assert.Equal("", box.CysabexInsertSendFile("Bob", "b.txt", "C2", true, "big"));
                box.CysabexAppendHTML("<b>hi</b>");
                box.CysabexInsertOpenFiles("/tmp/a.txt", "open");
                box.CysabexInsertRunObject("b1", "cmd", "run");

                string drawn = null, face = null;
                box.OnDrawingImage += p => drawn = p;
                box.OnSetFace += p => face = p;
                ToolStripItem[] items = box.ImageMenu.Items.Cast<ToolStripItem>().ToArray();
                foreach (ToolStripItem i in items) i.Tag = "/tmp/pic.png";
                items.Single(i => i.Text == "涂鸦").PerformClick();
                items.Single(i => i.Text == "添加为表情").PerformClick();
                Assert.Equal("/tmp/pic.png", drawn);
                Assert.Equal("/tmp/pic.png", face);
            }
            finally
            {
                f.Dispose();
            }
        }

        [Fact]
        public void XPStyleButton_ClosesDialogWithItsResult()
        {
            Form f = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(0, 0) };
            CysabexXPStyleButton ok = new CysabexXPStyleButton { DefaultScheme = true, Scheme = CysabexXPStyleButton.Schemes.OliveGreen, DialogResult = DialogResult.OK, Text = "OK", Hint = "" };
            ok.BackColor = Color.FromArgb(0, 212, 208, 200);
            int clicks = 0;
            ok.Click += (s, e) => clicks++;
            f.Controls.Add(ok);
            f.AcceptButton = ok;
            f.Shown += (s, e) => ok.PerformClick();
            try
            {
                Assert.Equal(DialogResult.OK, f.ShowDialog());
                Assert.Equal(1, clicks);
            }
            finally
            {
                f.Dispose();
            }
        }

        [Fact]
        public void DropDownButton_ArrowPartOpensMenuButtonPartClicks()
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            menu.Items.Add("Ctrl+Enter");
            CysabexDropDownButton btn = new CysabexDropDownButton { Size = new Size(83, 22), CysabexButtonWidth = 65, CysabexText = "发送(S)", CysabexContextMenuStrip = menu };
            Form f = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(0, 0) };
            f.Controls.Add(btn);
            f.Show();
            Pump(100);
            int sends = 0;
            // as MsgForm does: a click on the arrow opens the menu and sends nothing
            btn.MouseClick += (s, e) => { if (e.Button == MouseButtons.Left && !btn.CysabexIsShowMenu) sends++; };
            try
            {
                Raise(btn, "OnMouseClick", Left(30, 10));
                Assert.Equal(1, sends);
                Raise(btn, "OnMouseClick", Left(75, 10));
                Assert.Equal(1, sends);
                Assert.True(menu.Visible);
            }
            finally
            {
                menu.Close();
                f.Dispose();
            }
        }

        private class MainWindow : SelnoRex_CysabexWindows
        {
            public int MenusClosed;
            public override void Close_Menu_Pro() { MenusClosed++; }
        }

        [Fact]
        public void ObvoNo_AutoHideSlidesUpAndBackAndKeepsItsLocation()
        {
            string ini = Path.Combine(BelreRio.SelnoRex_Standard_Class.GetSelnoRexFolder, "FormLocation.ini");
            string before = File.Exists(ini) ? File.ReadAllText(ini) : null;
            MainWindow w = new MainWindow();
            MainWindow again = new MainWindow();
            try
            {
                w.Show();
                Pump(100);
                // docked at the top, away from the pointer: the 600 ms timer slides it up
                w.Is_AutoHide = true;
                w.Location = new Point(Control.MousePosition.X > 600 ? 0 : 700, 0);
                PumpUntil(() => w.MenusClosed > 0, 5000);
                Assert.True(w.Is_Hided);
                Assert.Equal(-w.Height + 2, w.Top);
                Assert.Equal(1, w.MenusClosed);

                // the mouse over the 2-pixel strip brings it back down
                Raise(w, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 10, w.Height - 1, 0));
                PumpUntil(() => !w.Is_Hided && w.Top == 0, 3000);
                w.Is_AutoHide = false;
                Assert.False(w.Is_Hided);
                Assert.Equal(0, w.Top);

                // closing saves the place; the next window opens there
                w.Location = new Point(123, 3);
                w.Close();
                again.Show();
                Pump(100);
                Assert.Equal(new Point(123, 3), again.Location);
            }
            finally
            {
                w.Dispose();
                again.Dispose();
                if (before == null) File.Delete(ini); else File.WriteAllText(ini, before);
            }
        }
    }
}
