using System.Windows.Forms;

namespace BririTo
{
    /// <summary>
    /// Text box that CysabexSelectAreas places on the selected area for its text tool.
    /// </summary>
    public class TextBoxPro : TextBox
    {
    }
}
