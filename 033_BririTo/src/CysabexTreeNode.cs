using System.Drawing;
using System.Windows.Forms;

namespace BririTo
{
	/// <summary>
	/// 类名：CysabexTreeNode
	/// 内容描述：自定义TreeView节点。
	/// </summary>
	public class CysabexTreeNode : TreeNode
	{
		/// <summary>
		/// 是否显示Super标记
		/// </summary>
		public bool IsSuperShow;

		/// <summary>
		/// 是否显示新标记
		/// </summary>
		public bool IsNewColorShow;

		/// <summary>
		/// 显示Super标记时的颜色
		/// </summary>
		public Color SuperShowColor;

		/// <summary>
		/// 节点的备注信息
		/// </summary>
		public string RemarkText;

		/// <summary>
		/// 构造函数
		/// </summary>
		public CysabexTreeNode()
		{
			
		}

		/// <summary>
		/// Both values index into the owning TreeView's ImageList; an index with no image there
		/// draws no icon.
		/// </summary>
		public CysabexTreeNode(int imageIndex, int selectedImageIndex) 
		{
			ImageIndex = imageIndex;
			// The selected icon is set separately, so a selected node shows its own icon.
			SelectedImageIndex = selectedImageIndex;
		}
	}
}
