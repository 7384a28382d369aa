// Stand-in for the CKEditor.NET control (the rich-text editor), which no registry serves.
// It keeps only the member the site uses, Text, and renders it as a plain multi-line text box.
using System.Web.UI.WebControls;

namespace CKEditor.NET
{
    public class CKEditorControl : TextBox
    {
        public CKEditorControl()
        {
            TextMode = TextBoxMode.MultiLine;
            Rows = 15;
            Columns = 80;
        }
    }
}
