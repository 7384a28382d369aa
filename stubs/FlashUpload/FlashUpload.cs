// Stand-in for the FlashUpload control (a Flash multi-file uploader), which no registry serves.
// It renders a file input and a few lines of script that post each chosen file to UploadPage
// with QueryParameters, then call the page's OnUploadComplete script.
using System.Web;
using System.Web.UI;

namespace FlashUpload
{
    public class FlashUpload : Control
    {
        public string QueryParameters { get; set; }
        public string UploadPage { get; set; }
        public string OnUploadComplete { get; set; }

        protected override void Render(HtmlTextWriter writer)
        {
            string url = HttpUtility.JavaScriptStringEncode(ResolveUrl(UploadPage ?? "") + "?" + QueryParameters);
            writer.Write("<input type=\"file\" multiple id=\"" + ClientID + "\" onchange=\"" + ClientID + "_send(this.files)\" />");
            writer.Write("<script type=\"text/javascript\">function " + ClientID + "_send(files){var left=files.length;"
                + "for(var i=0;i<files.length;i++){var d=new FormData();d.append('Filedata',files[i]);"
                + "var x=new XMLHttpRequest();x.open('POST','" + url + "');"
                + "x.onloadend=function(){if(--left==0){" + (OnUploadComplete ?? "") + ";}};x.send(d);}}</script>");
        }
    }
}
