using System.Drawing;
using System.Windows.Forms;

namespace SelnoRex
{
    /// <summary>
    /// 带鼠标悬停底色的树
    /// </summary>
    public class CysabexTreeView : TreeView
    {
        private bool _IsShowStyle;
        private Color _MouseMoveColor = Color.Azure;
        private TreeNode _HotNode;

        /// <summary>
        /// 是否自绘（悬停节点以 MouseMoveColor 为底色）
        /// </summary>
        public bool IsShowStyle
        {
            get { return _IsShowStyle; }
            set
            {
                _IsShowStyle = value;
                DrawMode = value ? TreeViewDrawMode.OwnerDrawText : TreeViewDrawMode.Normal;
            }
        }

        public Color MouseMoveColor
        {
            get { return _MouseMoveColor; }
            set { _MouseMoveColor = value; }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            TreeNode node = GetNodeAt(e.Location);
            if (node != _HotNode)
            {
                _HotNode = node;
                if (_IsShowStyle)
                {
                    Invalidate();
                }
            }
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            base.OnMouseLeave(e);
            _HotNode = null;
            if (_IsShowStyle)
            {
                Invalidate();
            }
        }

        protected override void OnDrawNode(DrawTreeNodeEventArgs e)
        {
            if (!_IsShowStyle)
            {
                e.DrawDefault = true;
                base.OnDrawNode(e);
                return;
            }
            Rectangle r = new Rectangle(e.Bounds.X, e.Bounds.Y, Width - e.Bounds.X, e.Bounds.Height);
            bool selected = (e.State & TreeNodeStates.Selected) != 0;
            Color back = selected ? SystemColors.Highlight : (e.Node == _HotNode ? _MouseMoveColor : BackColor);
            using (SolidBrush b = new SolidBrush(back))
            {
                e.Graphics.FillRectangle(b, r);
            }
            TextRenderer.DrawText(e.Graphics, e.Node.Text, e.Node.NodeFont ?? Font, e.Bounds,
                selected ? SystemColors.HighlightText : ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
            base.OnDrawNode(e);
        }
    }
}
