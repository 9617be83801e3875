/*
 * A WinForms TreeView that paints custom pictures over its native rendering and keeps its own
 * multi-selection list. WndProc takes over WM_PAINT and works in three steps. First the native
 * tree is rendered into an off-screen bitmap sized by OnResize. Next OnPaint raises Paint, so
 * TreeView_Paint and TreeNode_RePaint overlay expander glyphs, parent-row bands, per-node colours
 * and remark text. Finally the bitmap is copied to the window. Mouse moves resolve the row under
 * the pointer into tempNode and raise internal leave and move events, whose handlers repaint the
 * control or draw a hover picture straight onto the screen. Key, BeforeSelect and AfterSelect
 * handlers combine the Ctrl and Shift state into _SelectedNodes and mark members by their node
 * colours.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace BririTo
{
    /// <summary>
    /// Subclasses TreeView. Most custom drawing needs ImageList set, because TreeView_Paint returns
    /// at once without it.
    /// </summary>
    [Designer("System.Windows.Forms.Design.TreeViewDesigner, System.Design, Version=1.0.3300.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a"), DefaultProperty("Nodes"), DefaultEvent("AfterSelect")]
    public class CysabexTreeViewList : TreeView
    {
        /// <summary>
        /// Modifier state set on KeyDown and reset on KeyUp. BeforeSelect and AfterSelect read it
        /// to decide whether a selection extends _SelectedNodes or replaces it.
        /// </summary>
        private bool _isControl;
        private bool _isShift;
        /// <summary>
        /// When false, AfterSelect clears _SelectedNodes before adding, so the list holds at most
        /// the one node just selected.
        /// </summary>
        private bool _IsMultiSelect;
        /// <summary>
        /// Short-lived screen Graphics created by TreeNodeDrawing for each hover draw and disposed
        /// at the end of that draw.
        /// </summary>
        private Graphics MyGraphics = null;
        /// <summary>
        /// Off-screen buffer and its Graphics, rebuilt by OnResize at the control's size. WndProc
        /// renders each paint into them before copying the result to the window.
        /// </summary>
        private Bitmap internalBitmap = null;
        private Graphics internalGraphics = null;
        /// <summary>
        /// Last node found under the pointer by OnMouseMove. MouseClick selects it, and each change
        /// of value fires the leave and move events.
        /// </summary>
        private TreeNode tempNode;
        private bool isParentNodeSHow = false;
        /// <summary>
        /// Backing delegates for NodeMouseMoves and NodeMouseLeaves. The constructor adds the
        /// control's own handlers, so both are non-null when OnMouseMove invokes them.
        /// </summary>
        private OnTreeNodeMouseMove nodeMouseMoveHandler;
        private OnTreeNodeMouseLeave nodeMouseLeaveHandler;
        /// <summary>
        /// Pictures supplied through the Cysabex image properties. Each one is drawn only while it
        /// is set.
        /// </summary>
        private Image mousermoveimage = null;
        private Image selectimage = null;
        private Image supershowimage = null;
        private Image parentnodishowimage = null;
        /// <summary>
        /// Glyphs drawn at the expander position: P1 beside collapsed parents and P2 beside
        /// expanded ones. Custom glyphs and parent bands are drawn only when both are set.
        /// </summary>
        private Image P1 = null;
        private Image P2 = null;

        [DllImport("user32", EntryPoint = "ReleaseDC")]
        public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);
        
        /// <summary>
        /// Hover notifications reuse TreeNodeMouseHoverEventArgs to carry the node being entered or
        /// left.
        /// </summary>
        public delegate void OnTreeNodeMouseMove(object sender, TreeNodeMouseHoverEventArgs e);

        public event OnTreeNodeMouseMove NodeMouseMoves
        {
            // Synchronized makes add and remove lock on the control instance, so concurrent
            // subscriptions do not lose each other's delegates.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.nodeMouseMoveHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.nodeMouseMoveHandler -= value;
            }
        }

        
        public delegate void OnTreeNodeMouseLeave(object sender, TreeNodeMouseHoverEventArgs e);

        public event OnTreeNodeMouseLeave NodeMouseLeaves
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.nodeMouseLeaveHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.nodeMouseLeaveHandler -= value;
            }
        }

        /// <summary>
        /// Runs when the hovered node changes, always after the leave event for the previous node.
        /// It paints the hover picture over the new row while CysabexShowStyles is on.
        /// </summary>
        private void CysabexTreeViewList_OnTreeNodeMouseMoves(object sender, TreeNodeMouseHoverEventArgs e)
        {
            if (!Enabled) return;
            if (isShow)
            {
                TreeNodeDrawing(e.Node, true);
            }

        }

        /// <summary>
        /// Repaints the whole control to wipe the hover picture from the row just left. OnMouseMove
        /// raises this before the move event, so the old highlight is gone before the new one is
        /// drawn.
        /// </summary>
        private void CysabexTreeViewList_OnTreeNodeMouseLeaves(object sender, TreeNodeMouseHoverEventArgs e)
        {
            if (!Enabled) return;
            if (isShow)
            {
                this.Refresh();
            }
        }

        /// <summary>
        /// Selects tempNode, the row found by OnMouseMove's fixed-x hit test, so a left click in
        /// the blank space beside a row's text still selects that row.
        /// </summary>
        private void CysabexTreeViewList_MouseClick(object sender, MouseEventArgs e)
        {
            if (tempNode == null) return;
            if (e.Button == MouseButtons.Left)
            {
                this.SelectedNode = tempNode;
            }
        }

        /// <summary>
        /// Repaints so no hover picture stays on screen. tempNode is kept, so re-entering on the
        /// same row raises no move event and draws no hover picture.
        /// </summary>
        private void CysabexTreeViewList_MouseLeave(object sender, EventArgs e)
        {
            if (isShow)
            {
                this.Refresh();
            }
        }

        

        /// <summary>
        /// Hooks every handler the control relies on and turns on user-painted double buffering.
        /// The catch swallows any failure, leaving only the handlers attached before it.
        /// </summary>
        public CysabexTreeViewList()
        {
            try
            {
                this.KeyDown += new KeyEventHandler(MyTreeView_KeyDown);
                this.KeyUp += new KeyEventHandler(MyTreeView_KeyUp);
                this.BeforeSelect += new TreeViewCancelEventHandler(MyTreeView_BeforeSelect);
                this.AfterSelect += new TreeViewEventHandler(MyTreeView_AfterSelect);
                nodeMouseMoveHandler += new OnTreeNodeMouseMove(CysabexTreeViewList_OnTreeNodeMouseMoves);
                nodeMouseLeaveHandler += new OnTreeNodeMouseLeave(CysabexTreeViewList_OnTreeNodeMouseLeaves);
                Paint += new PaintEventHandler(TreeView_Paint);
                MouseClick += new MouseEventHandler(CysabexTreeViewList_MouseClick);
                MouseLeave += new EventHandler(CysabexTreeViewList_MouseLeave);
                DoubleBuffered = true;
                SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
            }
            catch
            {
                
            }
        }
        /// <summary>
        /// Turns on the full-width parent-row pictures from CysabexParentNodeImage, and stops the
        /// back-colour fill behind expander glyphs even when no band picture is set.
        /// </summary>
        [Category("示例工作室")]
        public bool CysabexShowParentNode
        {
            get
            {
                return isParentNodeSHow;
            }
            set
            {
                isParentNodeSHow = value;
            }
        }

        /// <summary>
        /// Back colour given to nodes in _SelectedNodes. No property exposes it.
        /// </summary>
        private Color _SelectedNodeColor = SystemColors.Highlight;
        /// <summary>
        /// Kept in the order nodes were added. Only childless nodes ever enter it.
        /// </summary>
        private List<TreeNode> _SelectedNodes = new List<TreeNode>();
        /// <summary>
        /// Gates the hover behaviour: both hover handlers and MouseLeave do nothing while this is
        /// false.
        /// </summary>
        private bool isShow = true;
        /// <summary>
        /// Text colour for nodes whose IsSuperShow is set, drawn in bold by TreeNode_RePaint.
        /// </summary>
        private Color supershowcolor = Color.Red;
        /// <summary>
        /// Outline colour around the icon of the selected or hovered row. Color.Transparent turns
        /// the outline off.
        /// </summary>
        private Color ImageBoundsColor = Color.White;
        [Category("示例工作室")]
        public Color CysabexSuperShowColor
        {
            get
            {
                return supershowcolor;
            }
            set
            {
                supershowcolor = value;
            }
        }
        [Category("示例工作室")]
        public bool CysabexShowStyles
        {
            get
            {
                return isShow;
            }
            set
            {
                isShow = value;
            }
        }
        /// <summary>
        /// Stretched across a hovered row by TreeNodeDrawing. While it is null no hover drawing
        /// happens at all.
        /// </summary>
        [Category("示例工作室")]
        public Image CysabexMouseMoveImage
        {
            get
            {
                return mousermoveimage;
            }
            set
            {
                mousermoveimage = value;
            }
        }

        /// <summary>
        /// Horizontal adjustment added to the glyph position of nested nodes and of the selected or
        /// hovered row. Root rows in TreeView_Paint's main loop use an Indent-based position
        /// instead.
        /// </summary>
        private int ExpandedOffset = 2;
        [Category("示例工作室")]
        public int CysabexExpandedOffset
        {
            get
            {
                return ExpandedOffset;
            }
            set
            {
                ExpandedOffset = value;
            }
        }
        /// <summary>
        /// Stretched across the full width of the selected row. TreeView_Paint draws it last, so it
        /// covers everything else on that row.
        /// </summary>
        [Category("示例工作室")]
        public Image CysabexSelectedImage
        {
            get
            {
                return selectimage;
            }
            set
            {
                selectimage = value;
            }
        }
        /// <summary>
        /// Drawn left of the icon of IsSuperShow nodes, offset by two of its own widths.
        /// </summary>
        [Category("示例工作室")]
        public Image CysabexSuperShowImage
        {
            get
            {
                return supershowimage;
            }
            set
            {
                supershowimage = value;
            }
        }
        /// <summary>
        /// Stretched across the full width of parent rows while CysabexShowParentNode is on.
        /// </summary>
        [Category("示例工作室")]
        public Image CysabexParentNodeImage
        {
            get
            {
                return parentnodishowimage;
            }
            set
            {
                parentnodishowimage = value;
            }
        }
        [Category("示例工作室")]
        public string CysabexSN
        {
            get
            {
                return "";
            }
            set
            {

            }
        }
        [Category("示例工作室")]
        public Image MyP1
        {
            get
            {
                return P1;
            }
            set
            {
                P1 = value;
            }
        }
        [Category("示例工作室")]
        public Image MyP2
        {
            get
            {
                return P2;
            }
            set
            {
                P2 = value;
            }
        }
        [Category("示例工作室")]
        public Color CysabexImageBoundsColor
        {
            get
            {
                return ImageBoundsColor;
            }
            set
            {
                ImageBoundsColor = value;
            }
        }
        [Category("示例工作室")]
        public string CompanyName
        {
            get
            {
                return "示例工作室";
            }
        }

        [Category("示例工作室")]
        public string Company
        {
            get
            {
                return "示例工作室";
            }
        }

        /// <summary>
        /// Read by BeforeSelect and AfterSelect on each selection change.
        /// </summary>
        public bool CysabexIsMultiSelect
        {
            get
            {
                return _IsMultiSelect;
            }
            set
            {
                _IsMultiSelect = value;
            }
        }

        /// <summary>
        /// Returns the live list rather than a copy, so callers see later changes and their own
        /// edits affect what ClearSelectNode resets.
        /// </summary>
        public List<TreeNode> CysabexSelectedNodes
        {
            get
            {
                return _SelectedNodes;
            }
        }

        /// <summary>
        /// Recursive overlay pass over the children of Tns. TreeView_Paint calls it for expanded
        /// roots and it calls itself for expanded children, so only visible nodes are drawn. Each
        /// child that has children gets its band and glyph before its subtree is painted. Each
        /// CysabexTreeNode then gets super-show, colour and remark styling in that order, and later
        /// steps draw over earlier ones.
        /// </summary>
        private void TreeNode_RePaint(TreeNode Tns, Graphics g, SolidBrush itemBrush, SolidBrush TextBrush)
        {
            try
            {
                Rectangle ex, Pnd;
                CysabexTreeNode Stn;
                Font ff;
                SolidBrush bath;
                foreach (TreeNode i in Tns.Nodes)
                {
                    if (i.Nodes.Count > 0)
                    {
                        if (P1 != null && P2!=null)
                        {
                            if (parentnodishowimage != null && isParentNodeSHow)
                            {
                                // The band spans the whole control width. Text and icon are
                                // redrawn on top because the picture covers them.
                                ex = new Rectangle(0, i.Bounds.Y, Width, i.Bounds.Height);
                                g.FillRectangle(itemBrush, ex);
                                g.DrawImage(parentnodishowimage, ex);
                                // Centres the text vertically: with row height 18 and font height
                                // 12, the text top is at Y + 9 - 6 + 1 = Y + 4.
                                g.DrawString(i.Text, Font, TextBrush, i.Bounds.X, i.Bounds.Y + i.Bounds.Height / 2 - Font.Height / 2 + 1);
                                if (ImageList != null && ImageList.Images.ContainsKey(i.ImageKey))
                                {
                                    // The icon ends 3 pixels left of the text: with X 60 and
                                    // 16-pixel icons it starts at x 41, centred vertically in the
                                    // row.
                                    g.DrawImage(ImageList.Images[i.ImageKey], i.Bounds.X - 3 - ImageList.ImageSize.Width, i.Bounds.Y + (i.Bounds.Height - ImageList.ImageSize.Height) / 2);
                                }
                            }
                            ex = i.Bounds;
                            // For nested nodes the mark sits two icon widths left of the text plus
                            // CysabexExpandedOffset; e.g. X 60, 16-pixel icons, offset 2 gives x
                            // 30.
                            Pnd = new Rectangle(ex.X - 2 * ImageList.ImageSize.Width + ExpandedOffset, i.Bounds.Y + (i.Bounds.Height / 2 - P1.Height / 2), Indent / 2, ItemHeight / 2);
                            if (i.IsExpanded)
                            {
                                if (ShowPlusMinus)
                                {
                                    if (!isParentNodeSHow)
                                    {
                                        // Clears the native expander under the glyph, starting 2
                                        // pixels up and left of it. The fill is skipped whenever
                                        // CysabexShowParentNode is on.
                                        g.FillRectangle(itemBrush, Pnd.X - 2, Pnd.Y - 2, Pnd.Width, Pnd.Height);
                                    }
                                    g.DrawImage(P2, Pnd.X, Pnd.Y);
                                }
                                // Recurses only into expanded nodes, whose children are the
                                // visible ones.
                                TreeNode_RePaint(i, g, itemBrush, TextBrush);
                            }
                            else
                            {
                                if (ShowPlusMinus)
                                {
                                    if (!isParentNodeSHow)
                                    {
                                        g.FillRectangle(itemBrush, Pnd.X - 2, Pnd.Y - 2, Pnd.Width, Pnd.Height);
                                    }
                                    g.DrawImage(P1, Pnd.X, Pnd.Y);
                                }
                            }
                        }
                        else if (i.IsExpanded)
                        {
                            // Without both glyphs the native expanders stay, but expanded subtrees
                            // still receive node styling.
                            TreeNode_RePaint(i, g, itemBrush, TextBrush);
                        }
                    }
                    // Only CysabexTreeNode items carry the extra styling. Plain TreeNodes get
                    // nothing more.
                    Stn = (i as CysabexTreeNode);
                    if (Stn != null)
                    {
                        if (Stn.IsSuperShow)
                        {
                            if (supershowimage != null)
                            {
                                // Example: X 60, 16-pixel icons and an 8-pixel picture place it at
                                // 60 - 3 - 16 - 16 = 25.
                                g.DrawImage(supershowimage, Stn.Bounds.X - 3 - ImageList.ImageSize.Width - supershowimage.Width * 2, Stn.Bounds.Y + (Stn.Bounds.Height - supershowimage.Height) / 2);
                            }
                            // Covers the native text with the back colour before redrawing it bold
                            // in CysabexSuperShowColor.
                            g.FillRectangle(itemBrush, Stn.Bounds.X, Stn.Bounds.Y, Stn.Bounds.Width, Stn.Bounds.Height);
                            ff = new Font(this.Font, FontStyle.Bold);
                            bath = new SolidBrush(supershowcolor);
                            g.DrawString(Stn.Text, ff, bath, Stn.Bounds.X, Stn.Bounds.Y + Stn.Bounds.Height / 2 - this.Font.Height / 2 + 1);
                            bath.Dispose();
                            ff.Dispose();
                        }
                        // Runs after the bold pass, so IsNewColorShow replaces the bold super-show
                        // text with regular-weight text in the node's SuperShowColor.
                        TreeView_DrawSuperShowColor(g, itemBrush, Stn);
                        TreeView_DrawRemarkStr(g, Stn);
                    }
                }
            }
            catch
            {

            }


        }

        /// <summary>
        /// Redraws a node's text in its SuperShowColor over a back-colour fill, only when
        /// IsNewColorShow is set.
        /// </summary>
        private void TreeView_DrawSuperShowColor(Graphics g, SolidBrush itemBrush, CysabexTreeNode Stn)
        {
            try
            {
                if (!Stn.IsNewColorShow)
                    return;
                g.FillRectangle(itemBrush, Stn.Bounds.X, Stn.Bounds.Y, Stn.Bounds.Width, Stn.Bounds.Height);
                SolidBrush bth = new SolidBrush(Stn.SuperShowColor);
                g.DrawString(Stn.Text, this.Font, bth, Stn.Bounds.X, Stn.Bounds.Y + Stn.Bounds.Height / 2 - this.Font.Height / 2 + 1);
                bth.Dispose();
            }
            catch
            {
                
            }
        }

        /// <summary>
        /// Draws a node's RemarkText in silver just right of its text, cut to the number of
        /// characters that fit before the control's right edge.
        /// </summary>
        private void TreeView_DrawRemarkStr(Graphics g, CysabexTreeNode Stn)
        {
            
            try
            {
                if (Stn.RemarkText == null) return;
                if (Stn.RemarkText.Trim() == "") return;
                // Writes the stripped text back into the node, so line breaks are removed from
                // RemarkText permanently, not just for drawing.
                Stn.RemarkText = Stn.RemarkText.Replace("\r", "").Replace("\n", "");
                SolidBrush bth = new SolidBrush(Color.Silver);
                SizeF ssf = g.MeasureString(Stn.Text,this.Font);
                SizeF size = g.MeasureString("宋", this.Font);//根据字体计算显示它所需要的宽度和高度

                // Character budget, measured in widths of one sample character scaled by 0.9.
                // Width 300, text width 60, Left 40 and sample width 14 give (300 - 60 - 40) /
                // (int)12.6 = 200 / 12 = 16 characters.
                int mmm = (this.Width-(int)ssf.Width-Stn.Bounds.Left)/((int)(size.Width*0.9));
                string mStr = null;
                // A negative budget, when the text already reaches past the right edge, makes
                // Substring throw and the catch swallows it, so no remark is drawn. A zero budget
                // draws an empty string.
                if (Stn.RemarkText.Length < mmm)
                {
                    mStr = Stn.RemarkText;
                }
                else
                {
                    mStr = Stn.RemarkText.Substring(0,mmm);
                }


                // Starts 5 pixels after the measured end of the node text, centred like the node
                // text.
                g.DrawString(mStr, this.Font, bth, Stn.Bounds.X+ ssf.Width+5, Stn.Bounds.Y + Stn.Bounds.Height / 2 - this.Font.Height / 2 + 1);
            }
            catch
            {
                
            }
        }
        
        /// <summary>
        /// Paint handler that overlays custom drawing onto the buffer WndProc passes through
        /// OnPaint. Root parents get their band and glyph here. Expanded roots hand their children
        /// to TreeNode_RePaint while the control is enabled. The selected row is redrawn last so
        /// its picture sits on top. Root nodes get no CysabexTreeNode styling here except when
        /// selected.
        /// </summary>
        private void TreeView_Paint(Object sender, PaintEventArgs e)
        {
            try
            {
                // Without an ImageList nothing is overlaid and the native rendering shows
                // unchanged.
                if (ImageList == null)
                {
                    return;
                }
                // The back colour erases native drawing and the fore colour draws plain text.
                SolidBrush itemBrush = new SolidBrush(BackColor);
                SolidBrush brush2 = new SolidBrush(ForeColor);
                for (int i = 0; i < Nodes.Count; i++)
                {
                    // Root leaves get no overlay in this loop.
                    if (Nodes[i].Nodes.Count > 0)
                    {
                        if (P1 != null && P2!=null)
                        {
                            if (parentnodishowimage != null && isParentNodeSHow)
                            {
                                Rectangle rx = new Rectangle(0, Nodes[i].Bounds.Y, this.Width, Nodes[i].Bounds.Height);
                                e.Graphics.FillRectangle(itemBrush, rx);
                                e.Graphics.DrawImage(parentnodishowimage, rx);
                                e.Graphics.DrawString(Nodes[i].Text, Font, brush2, Nodes[i].Bounds.X, Nodes[i].Bounds.Y + Nodes[i].Bounds.Height / 2 - Font.Height / 2 + 1);
                                if (ImageList != null && ImageList.Images.ContainsKey(Nodes[i].ImageKey))
                                {
                                    e.Graphics.DrawImage(ImageList.Images[Nodes[i].ImageKey], Nodes[i].Bounds.X - 3 - ImageList.ImageSize.Width, Nodes[i].Bounds.Y + (Nodes[i].Bounds.Height - ImageList.ImageSize.Height) / 2);
                                }
                            }
                            // The root glyph x depends only on Indent and glyph width: Indent 19
                            // and a 9-pixel glyph give 9 - 4 + 2 = 7 with integer division.
                            Rectangle Pnd = new Rectangle(Indent / 2 - P1.Width / 2 + 2, Nodes[i].Bounds.Y + (Nodes[i].Bounds.Height / 2 - P1.Height / 2), Indent / 2, ItemHeight / 2);
                            if (Nodes[i].IsExpanded)
                            {
                                if (ShowPlusMinus)
                                {
                                    if (!isParentNodeSHow)
                                    {
                                        e.Graphics.FillRectangle(itemBrush, Pnd.X - 2, Pnd.Y - 2, Pnd.Width, Pnd.Height);
                                    }
                                    e.Graphics.DrawImage(P2, Pnd.X, Pnd.Y);
                                }
                                // A disabled control keeps its root glyphs but skips all
                                // descendant styling.
                                if (this.Enabled)
                                {
                                    TreeNode_RePaint(Nodes[i], e.Graphics, itemBrush, brush2);
                                }
                            }
                            else
                            {
                                if (ShowPlusMinus)
                                {
                                    if (!isParentNodeSHow)
                                    {
                                        e.Graphics.FillRectangle(itemBrush, Pnd.X - 2, Pnd.Y - 2, Pnd.Width, Pnd.Height);
                                    }
                                    e.Graphics.DrawImage(P1, Pnd.X, Pnd.Y);
                                }
                            }
                        }
                        else if (Nodes[i].IsExpanded && this.Enabled)
                        {
                            TreeNode_RePaint(Nodes[i], e.Graphics, itemBrush, brush2);
                        }
                    }
                }
                // The brushes are disposed after this branch, whether or not a selection picture
                // or selected node exists.
                if (selectimage != null && SelectedNode != null)
                {
                    TreeNode tempTN = SelectedNode;
                    Rectangle textR = new Rectangle(0, tempTN.Bounds.Y, Width, tempTN.Bounds.Height);
                    // The fill is one pixel taller than the stretched picture, so the row's bottom
                    // pixel line is cleared as well.
                    textR.Height += 1;
                    e.Graphics.FillRectangle(itemBrush, textR);
                    textR.Height -= 1;
                    e.Graphics.DrawImage(selectimage, textR);
                    // Uses SelectedImageKey, while the other passes use ImageKey.
                    if (ImageList != null && ImageList.Images.ContainsKey(tempTN.SelectedImageKey))
                    {
                        e.Graphics.DrawImage(ImageList.Images[tempTN.SelectedImageKey], tempTN.Bounds.X -3- ImageList.ImageSize.Width, tempTN.Bounds.Y + (tempTN.Bounds.Height - ImageList.ImageSize.Height) / 2);
                        // Outlines the icon in CysabexImageBoundsColor unless that colour is
                        // Transparent.
                        if (ImageBoundsColor != Color.Transparent)
                        {
                            Pen pen = new Pen(ImageBoundsColor);
                            e.Graphics.DrawRectangle(pen, tempTN.Bounds.X-3 - ImageList.ImageSize.Width, tempTN.Bounds.Y + (tempTN.Bounds.Height - ImageList.ImageSize.Height) / 2, ImageList.ImageSize.Width, ImageList.ImageSize.Height);
                            pen.Dispose();
                        }
                    }
                    // Text colour follows IsNewColorShow. Bold super-show styling is not applied
                    // to the selected row.
                    CysabexTreeNode Stn; SolidBrush bath;
                    {
                        Stn = (tempTN as CysabexTreeNode);
                        if (Stn != null)
                        {
                            if (Stn.IsNewColorShow)
                            {
                                bath = new SolidBrush(Stn.SuperShowColor);
                                e.Graphics.DrawString(Stn.Text, this.Font, bath, tempTN.Bounds.X, tempTN.Bounds.Y + tempTN.Bounds.Height / 2 - Font.Height / 2 + 1);
                                bath.Dispose();
                            }
                            else
                            {
                                e.Graphics.DrawString(tempTN.Text, this.Font, brush2, tempTN.Bounds.X, tempTN.Bounds.Y + tempTN.Bounds.Height / 2 - Font.Height / 2 + 1);
                            }
                            TreeView_DrawRemarkStr(e.Graphics, Stn);
                        }
                        else
                        {
                            e.Graphics.DrawString(tempTN.Text, this.Font, brush2, tempTN.Bounds.X, tempTN.Bounds.Y + tempTN.Bounds.Height / 2 - Font.Height / 2 + 1);
                        }
                        // Redraws the glyph because the selection picture covered the one drawn
                        // earlier, using the ExpandedOffset formula.
                        if (tempTN.Nodes.Count > 0 )
                        {
                            if (P1 != null && P2!=null && ShowPlusMinus)
                            {
                                if (tempTN.IsExpanded)
                                {
                                    e.Graphics.DrawImage(P2, tempTN.Bounds.X - 2 * ImageList.ImageSize.Width + ExpandedOffset, tempTN.Bounds.Y + (tempTN.Bounds.Height / 2 - P1.Height / 2));
                                }
                                else
                                {
                                    e.Graphics.DrawImage(P1, tempTN.Bounds.X - 2 * ImageList.ImageSize.Width + ExpandedOffset, tempTN.Bounds.Y + (tempTN.Bounds.Height / 2 - P1.Height / 2));
                                }
                            }
                        }
                    }
                    
                }
                itemBrush.Dispose();
                brush2.Dispose();
            }
            catch
            { }
        }

        /// <summary>
        /// Draws one row straight onto the screen through CreateGraphics, outside the WndProc
        /// buffer, so the result lasts only until the next repaint. The mousemove flag chooses
        /// between the hover picture and a plain back-colour fill. The selected node is skipped so
        /// its selection picture stays.
        /// </summary>
        private void TreeNodeDrawing(TreeNode tn, bool mousemove)
        {
            if (mousermoveimage == null ) return;
            if (SelectedNode == tn) return;
            try
            {
                MyGraphics = CreateGraphics();

                // Runs from x -2 to Width + 1 so the fill covers both edges of the row.
                Rectangle textR = new Rectangle(-2, tn.Bounds.Y, Width + 3, tn.Bounds.Height);

                SolidBrush brush1 = new SolidBrush(ForeColor);
                SolidBrush brush3 = new SolidBrush(BackColor);
                if (mousemove)
                {
                    MyGraphics.FillRectangle(brush3, textR);
                    MyGraphics.DrawImage(mousermoveimage, textR);
                }
                else
                {
                    MyGraphics.FillRectangle(brush3, textR);
                }
                if (ImageList != null && ImageList.Images.ContainsKey(tn.ImageKey))
                {
                    // Icon placed 3 pixels left of the text and centred vertically, as in the
                    // paint passes.
                    MyGraphics.DrawImage(ImageList.Images[tn.ImageKey],tn.Bounds.X-3- ImageList.ImageSize.Width,  tn.Bounds.Y + (tn.Bounds.Height - ImageList.ImageSize.Height) / 2);
                    if (ImageBoundsColor != Color.Transparent)
                    {
                        Pen pen = new Pen(ImageBoundsColor);
                        MyGraphics.DrawRectangle(pen, tn.Bounds.X-3 - ImageList.ImageSize.Width, tn.Bounds.Y + (tn.Bounds.Height - ImageList.ImageSize.Height) / 2, ImageList.ImageSize.Width, ImageList.ImageSize.Height);
                        pen.Dispose();
                    }
                }
                CysabexTreeNode Stn; SolidBrush bath;
                {
                    Stn = (tn as CysabexTreeNode);
                    if (Stn != null)
                    {
                        if (Stn.IsNewColorShow)
                        {
                            bath = new SolidBrush(Stn.SuperShowColor);
                            MyGraphics.DrawString(Stn.Text, this.Font, bath, tn.Bounds.X, tn.Bounds.Y + tn.Bounds.Height / 2 - Font.Height / 2 + 1);
                            bath.Dispose();
                        }
                        else
                        {
                            MyGraphics.DrawString(tn.Text, this.Font, brush1, tn.Bounds.X, tn.Bounds.Y + tn.Bounds.Height / 2 - Font.Height / 2 + 1);
                        }
                        TreeView_DrawRemarkStr(MyGraphics, Stn);
                    }
                    else
                    {
                        MyGraphics.DrawString(tn.Text, this.Font, brush1, tn.Bounds.X, tn.Bounds.Y + tn.Bounds.Height / 2 - Font.Height / 2 + 1);
                    }
                    // Redraws the expander glyph that the hover fill covered.
                    if (tn.Nodes.Count > 0 )
                    {
                        if (P1 != null && P2!=null && ShowPlusMinus)
                        {
                            if (tn.IsExpanded)
                            {
                                MyGraphics.DrawImage(P2, tn.Bounds.X - 2 * ImageList.ImageSize.Width + ExpandedOffset, tn.Bounds.Y + (tn.Bounds.Height / 2 - P1.Height / 2));
                            }
                            else
                            {
                                MyGraphics.DrawImage(P1, tn.Bounds.X - 2 * ImageList.ImageSize.Width + ExpandedOffset, tn.Bounds.Y + (tn.Bounds.Height / 2 - P1.Height / 2));
                            }
                        }
                    }
                    brush1.Dispose();
                    MyGraphics.Dispose();
                    brush3.Dispose();
                }
            }
            catch
            { }
        }
        /// <summary>
        /// Hit-tests at x = Indent + 10 rather than the pointer's x, so any point across a row
        /// resolves to that row's node. When the node changes, leave fires for the old node first,
        /// then tempNode is updated and move fires for the new one. Moving within the same row
        /// raises nothing, and empty space leaves tempNode unchanged.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            try
            {
                TreeNode tn = GetNodeAt(Indent + 10, e.Y);
                if (tn != null)
                {
                    if (tempNode != null)
                    {
                        if (tn != tempNode)
                        {
                            TreeNodeMouseHoverEventArgs ee = new TreeNodeMouseHoverEventArgs(tempNode);
                            nodeMouseLeaveHandler(this, ee);
                        }
                    }
                    if (tempNode != tn)
                    {
                        tempNode = tn;
                        TreeNodeMouseHoverEventArgs ee = new TreeNodeMouseHoverEventArgs(tn);
                        nodeMouseMoveHandler(this, ee);
                    }
                }
            }
            catch { }
        }



        /// <summary>
        /// OnResize calls this right before assigning fresh buffer objects, so the old pair is
        /// released first.
        /// </summary>
        private void DisposeInternal()
        {
            // This private method is used to clean up the internal
            // drawing objects.

            if (internalGraphics != null)
            {
                internalGraphics.Dispose();
            }

            if (internalBitmap != null)
            {
                internalBitmap.Dispose();
            }

        }

        /// <summary>
        /// Buffer objects are released only on explicit disposal, not on the finalizer path.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                DisposeInternal();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Rebuilds the back buffer only when its size differs from the control; a zero width or
        /// height keeps the old buffer, which WndProc then copies at its old size. base.OnResize runs
        /// afterwards, so Resize handlers fire.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            if (internalBitmap == null ||
                internalBitmap.Width != Width ||
                internalBitmap.Height != Height)
            {
                if (Width != 0 && Height != 0)
                {
                    DisposeInternal();

                    // The internal bitmap is the drawable element that the
                    // internal graphics object renders to.
                    internalBitmap = new Bitmap(Width, Height);
                    internalGraphics = Graphics.FromImage(internalBitmap);
                }
            }
            base.OnResize(e);
        }
        private void InitializeComponent()
        {
        }

        /// <summary>
        /// Replaces native painting with a buffered pass. WM_ERASEBKGND is dropped so the
        /// background is never erased separately. WM_PAINT is rendered into internalBitmap and then
        /// copied to the window in one draw. Every other message goes to the base TreeView.
        /// </summary>
        protected override void WndProc(ref Message message)
        {
            try
            {
                switch (message.Msg)
                {
                    case 0x0014: // WM_ERASEBKGND
                        return;

                    case 0x000F: // WM_PAINT
                        {

                            // A paint can arrive before any resize. OnResize builds the buffer
                            // then, provided the size is non-zero.
                            if (internalGraphics == null)
                            {
                                OnResize(EventArgs.Empty);
                            }

                            TreeViewWin32.RECT rect = new TreeViewWin32.RECT();

                            // With no update region the message goes to the base handler, skipping
                            // BeginPaint and EndPaint.
                            if (TreeViewWin32.GetUpdateRect(message.HWnd, ref rect, false) != 0)
                            {
                                TreeViewWin32.PAINTSTRUCT paintstruct = new TreeViewWin32.PAINTSTRUCT();
                                IntPtr hDC = TreeViewWin32.BeginPaint(message.HWnd, ref paintstruct);
                                using (Graphics g = Graphics.FromHdc(hDC))
                                {
                                    try
                                    {
                                        IntPtr internalHDC = internalGraphics.GetHdc();
                                        // Message 0x0318 goes to the default window procedure with
                                        // the buffer's HDC as wParam. The HDC must be released
                                        // before internalGraphics draws again in OnPaint.
                                        Message m = Message.Create(this.Handle, 0x0318, internalHDC, IntPtr.Zero);
                                        this.DefWndProc(ref m);
                                        internalGraphics.ReleaseHdc(internalHDC);

                                        // Raises Paint with the buffer Graphics, running
                                        // TreeView_Paint and any outside subscribers. The clip
                                        // rectangle is the update region from GetUpdateRect.
                                        OnPaint(
                                            new PaintEventArgs(
                                            internalGraphics, Rectangle.FromLTRB(rect.left, rect.top, rect.right, rect.bottom))
                                            );

                                        // Copies the whole buffer at the origin, not only the
                                        // update rectangle.
                                        g.DrawImage(internalBitmap, new Point(0, 0));
                                    }
                                    catch
                                    { }
                                }

                                // EndPaint runs even when drawing threw, because the inner catch
                                // swallows the error.
                                TreeViewWin32.EndPaint(message.HWnd, ref paintstruct);
                            }
                            else
                            {
                                base.WndProc(ref message);
                            }

                            break;
                        }

                    default:
                        base.WndProc(ref message);
                        break;
                }
            }
            catch
            {
                
            }
        }


        /// <summary>
        /// Re-exposes Paint, which TreeView hides from the designer. Add and remove forward to the
        /// base event, which OnPaint raises from WndProc.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always), Browsable(true)]
        public new event PaintEventHandler Paint
        {
            add
            {
                base.Paint += value;
            }
            remove
            {
                base.Paint -= value;
            }
        }

        #region 多选为TreeView添加代码
        
        /// <summary>
        /// Each key press records whether Ctrl and Shift are held. While focus is elsewhere the
        /// flags keep their last values.
        /// </summary>
        private void MyTreeView_KeyDown(object sender, KeyEventArgs e)
        {
            _isControl = e.Control;
            _isShift = e.Shift;
        }

        /// <summary>
        /// Any key release clears both flags, even if a modifier is still held down.
        /// </summary>
        private void MyTreeView_KeyUp(object sender, KeyEventArgs e)
        {
            _isControl = false;
            _isShift = false;
        }

        /// <summary>
        /// Decides between replacing and extending: without multi-select, or with neither Ctrl nor
        /// Shift held, the list is cleared first. AddNodeTo then toggles the new node. Example:
        /// Ctrl held, selecting A then B gives {A, B}, and Ctrl-selecting A again gives {B}.
        /// </summary>
        private void MyTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                if (!_IsMultiSelect)
                {
                    ClearSelectNode();
                }

                if (!_isControl && !_isShift)
                {
                    ClearSelectNode();
                }

                AddNodeTo(e.Node);
            }
            catch { }
        }

        /// <summary>
        /// Acts only for Shift in multi-select mode. A target under a different parent cancels the
        /// selection change, and AddNodeForShift then returns at its own parent check. Otherwise
        /// the siblings between the two nodes are added here, and AfterSelect adds the target
        /// itself.
        /// </summary>
        private void MyTreeView_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            try
            {
                if (!_IsMultiSelect)
                {
                    return;
                }

                if (_isShift)
                {
                    if (SelectedNode.Parent != e.Node.Parent)
                    {
                        e.Cancel = true;
                    }


                    AddNodeForShift(SelectedNode, e.Node);

                    return;
                }
            }
            catch { }
        }

        /// <summary>
        /// Walks siblings from olenode toward newnode, choosing the direction by their vertical
        /// positions, and passes each node strictly between them to AddNodeTo. Neither end is
        /// added. Example: siblings 0 to 4 with old 1 and new 4 add 2 and 3. Because AddNodeTo
        /// toggles, a node already in the list is removed instead.
        /// </summary>
        private void AddNodeForShift(TreeNode olenode, TreeNode newnode)
        {
            try
            {
                if (olenode == null || newnode == null)
                {
                    return;
                }

                if (olenode == newnode)
                {
                    return;
                }

                if (olenode.Parent != newnode.Parent)
                {
                    return;
                }



                TreeNode tmp = olenode;

                while (true)
                {
                    if (olenode.Bounds.Y < newnode.Bounds.Y)
                    {
                        tmp = tmp.NextNode;
                    }
                    else
                    {
                        tmp = tmp.PrevNode;
                    }

                    if (tmp == newnode)
                    {
                        break;
                    }

                    AddNodeTo(tmp);
                }
            }
            catch { }
        }

        /// <summary>
        /// Toggles tn in _SelectedNodes and marks membership with node colours. Added nodes get the
        /// highlight back colour with text in the control's back colour, and removed nodes get the
        /// control's colours back. Null nodes, nodes with children and the node named LogoffNode
        /// are never added.
        /// </summary>
        private void AddNodeTo(TreeNode tn)
        {
            try
            {
                if (tn == null)
                {
                    return;
                }

                if (tn.Nodes.Count > 0)
                {
                    return;
                }


                if (tn.Name == "LogoffNode")
                {
                    return;
                }

                if (_SelectedNodes.Contains(tn))
                {
                    _SelectedNodes.Remove(tn);


                    tn.BackColor = this.BackColor;
                    tn.ForeColor = this.ForeColor;
                    return;
                }

                _SelectedNodes.Add(tn);

                tn.BackColor = _SelectedNodeColor;
                tn.ForeColor = this.BackColor;
            }
            catch { }
        }

        /// <summary>
        /// Resets the colours of every listed node before emptying the list, so no node keeps the
        /// highlight.
        /// </summary>
        private void ClearSelectNode()
        {
            try
            {
                for (int i = 0; i < _SelectedNodes.Count; i++)
                {
                    _SelectedNodes[i].BackColor = this.BackColor;
                    _SelectedNodes[i].ForeColor = this.ForeColor;
                }

                _SelectedNodes.Clear();
            }
            catch { }
        }
        #endregion
    }
}
