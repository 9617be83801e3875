using System.Windows.Forms;

namespace BririTo
{
	/// <summary>
	/// 类名：CysabexListView
	/// 内容说明：自定义列表
	/// </summary>
	public class CysabexListView : ListView
	{
		/// <summary>
		/// Adds no behaviour yet; any column or view setup belongs here so every form using this
		/// list gets it.
		/// </summary>
		public CysabexListView()
		{
		}
	}

}
