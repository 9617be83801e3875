/*
 * A DataGrid subclass that adds only a parameterless constructor.
 */
using System.Windows.Forms;
using System.Drawing.Design;
using System.Web;

namespace BririTo
{
	public class CysabexDataGrid : System.Windows.Forms.DataGrid
	{
		
		
		public CysabexDataGrid()
		{
		}
	}
}
