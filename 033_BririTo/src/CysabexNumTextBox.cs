/*
 * A TextBox that accepts only an integer (MyIsInteger true, the default) or a double. Each text
 * change is parsed, and invalid text shows a message and resets the box to "0" or "0.00". On
 * Leave, empty text or "-" becomes zero.
 */
using System.Windows.Forms;
using System;

namespace BririTo
{
    /// <summary>
    /// 数字编辑框
    /// </summary>
    public class CysabexNumTextBox : TextBox
	{
        private bool yn = true;//是否为Int类型

		public CysabexNumTextBox()
		{
			this.InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// CysabexNumTextBox
			// 
			this.Text = "0";
			this.Leave += new System.EventHandler(this.CysabexNumTextBox_Leave);
			this.TextChanged += new System.EventHandler(this.CysabexNumTextBox_TextChanged);
			this.ResumeLayout(false);
		}

        /// <summary>
        /// 是否为Int类型
        /// </summary>
        public bool MyIsInteger
        {
            set { yn = value; }
            get { return yn; }
        }

		private void CysabexNumTextBox_TextChanged(object sender, EventArgs e)
		{
			// Empty text or a lone minus sign is allowed while typing; Leave fills in a zero.
			if(this.Text != "" && this.Text != "-")
			{
				try
				{
					// Convert.ToInt32 also throws on overflow, so "3000000000" resets to "0".
					if(yn)
						Convert.ToInt32(this.Text);
					else
						Convert.ToDouble(this.Text);
				}
				catch
				{
					MessageBox.Show("输入与指定类型不符。","示例软件",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
					if(yn)
						this.Text = "0";
					else
						this.Text = "0.00";
				}
			}
		}

		private void CysabexNumTextBox_Leave(object sender, EventArgs e)
		{
			if(this.Text == "" || this.Text == "-")
			{
				if(yn)
					this.Text = "0";
				else
					this.Text = "0.00";
			}
		}
	}
}
