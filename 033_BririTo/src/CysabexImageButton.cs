/*
 * PictureBox used as an image button. It sizes itself to its picture, has a transparent
 * background, and swaps between two bitmaps as the pointer moves over it and leaves it.
 */
using System;
using System.Drawing;
using System.Web;
using System.Windows.Forms;

namespace BririTo
{
	public class CysabexImageButton : System.Windows.Forms.PictureBox
	{
		Bitmap M1;
		Bitmap M2;
		public CysabexImageButton()
		{
			try{
				
				SizeMode=PictureBoxSizeMode.AutoSize;
				
				this.BackColor=Color.Transparent;
				
				this.MouseMove+=new MouseEventHandler(CysabexImageButton_MouseMove);
				this.MouseLeave+=new EventHandler(CysabexImageButton_MouseLeave);
			}catch{}
		}
		
		public Bitmap MyImage
		{
			get
			{
				return M1;
			}
			set
			{
				M1=value;
				// Shows the new bitmap at once, in addition to storing it.
				Image=M1;
			}
		}
		
		public Bitmap MyMouseLeaveImages
		{
			get
			{
				return M2;
			}
			set
			{
				M2=value;
			}
		}
		
		
		
		/// <summary>
		/// M2 is shown on every mouse move over the control, and M1 is restored when the pointer
		/// leaves.
		/// </summary>
		void CysabexImageButton_MouseMove(object sender, MouseEventArgs e)
		{
			Image=M2;
		}
		
		
		void CysabexImageButton_MouseLeave(object sender, EventArgs e)
		{
			Image=M1;
		}
		
	}
}
