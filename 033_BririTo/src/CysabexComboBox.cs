/*
 * A ComboBox subclass that stores a border color, defaulting to RGB (67, 99, 138), and a button
 * bitmap. Each is exposed through a read/write property that returns exactly the value last set.
 */
using System.Drawing;
using System.Drawing.Design;
using System.Web;
using System.Windows.Forms;

namespace BririTo
{
	public class CysabexComboBox : System.Windows.Forms.ComboBox
	{
		
		Color BoderColors=System.Drawing.Color.FromArgb(67, 99,138);
		
		public Color MyBorderColor
		{
			get
			{
				return BoderColors;
			}
			set
			{
				BoderColors=value;
			}
		}
		
		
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
		
		Bitmap ButtonImage;
		
		public Bitmap MyButtonImage
		{
			get
			{
				return ButtonImage;
			}
			set
			{
				ButtonImage=value;
			}
		}
		
		public CysabexComboBox()
		{
		}
		
		
		
		public void PaintFlatDropDown(Control ctrl, Graphics g)
		{
			
		}
	}
}
