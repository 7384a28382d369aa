/*
 * Serves the contact page: it fills labels with the school's details, draws a four-character
 * captcha image and stores its code in session. A visitor's message is saved through
 * AppCode.Contact only when the typed code matches. The captcha is written to a GIF file named
 * from the client's address and shown with a cache-busting query string. CreateCaptcha must run
 * before a submit, because btnSendFeebback_Click reads the code it saved under
 * Session["Contact_strCap"]; the reload button and each successful send replace that code. Any
 * exception sends the browser to Home.
 */
using System;
using System.Drawing;
using System.Text;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using ralvenia.AppCode;
        
namespace ralvenia.module
{
    public class Contact : System.Web.UI.Page
    {
        AppCode.Contact _contact = new AppCode.Contact();
        Class _school = new Class();

        protected HtmlForm form1;
        protected Label lblShoolName;
        protected Label lblAddress;
        protected Label lblPhone;
        protected Label lblFax;
        protected Label lblEmail;
        protected Label lblWebsite;
        protected Panel Panel1;
        protected TextBox txtFullName;
        protected TextBox txtEmail;
        protected TextBox txtPhone;
        protected TextBox txtContent;
        protected TextBox txtCaptcha;
        protected System.Web.UI.WebControls.Image imgCaptcha;
        protected ImageButton imbReload;
        protected Button btnSendFeebback;

        protected void Page_Load(object sender, EventArgs e)
        {

            try
            {
                // The captcha and school labels are set only on the first request, so a postback
                // from the send button does not replace the code the visitor is typing.
                if (!Page.IsPostBack)
                {
                    CreateCaptcha();
                    LoadSchoolInformation();
                }
                Session["Common_articleTypeID"] = "1";

            }catch(Exception ex)
            {
                Console.WriteLine(ex.Message);
                Response.Redirect("../module/Home.aspx");
            }

            
        }

        private void LoadSchoolInformation()
        {
            // Reads one row from Class.GetSchoolInformation and copies six of its columns into the
            // labels; a missing column makes the indexer throw, which Page_Load's catch turns into
            // a redirect.
            DataRow drrDetails = _school.GetSchoolInformation();
            lblShoolName.Text = drrDetails["Name"].ToString();
            lblAddress.Text = drrDetails["Address"].ToString();
            lblEmail.Text = drrDetails["Email"].ToString();
            lblPhone.Text = drrDetails["Phone"].ToString();
            lblFax.Text = drrDetails["Fax"].ToString();
            lblWebsite.Text = drrDetails["Website"].ToString();
        }

        // chon chi so ngau nhien an toan cho ki tu captcha
        private static int NextSecureIndex(int max)
        {
            byte[] buffer = new byte[4];
            using (var rng = new System.Security.Cryptography.RNGCryptoServiceProvider())
            {
                rng.GetBytes(buffer);
            }
            // Four random bytes become an unsigned integer, and its remainder by max is the index;
            // with max 36 the result falls in 0..35.
            return (int)(BitConverter.ToUInt32(buffer, 0) % (uint)max);
        }

        private void CreateCaptcha()
        {
            // danh sach fonts chu cho captcha
            String[] fonts = {
				  "Arial"
				, "Helvetica"
				, "sans - serif"
		    };

            // tao captcha image
            using (var bmp = new Bitmap(100, 30))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    using (var br1 = new System.Drawing.Drawing2D.HatchBrush(
                        System.Drawing.Drawing2D.HatchStyle.OutlinedDiamond, Color.LightGreen, Color.White
                    ))
                    {
                        // A fresh Graphics has an unbounded clip region, so filling g.Clip covers
                        // the whole 100 by 30 bitmap with the hatch pattern.
                        g.FillRegion(br1, g.Clip);
                    }

                    StringBuilder captchaSequence = new StringBuilder();

                    // ve chuoi ki tu trong captcha
                    Random rnd = new Random();
                    for (int i = 0; i < 4; i++)
                    {
                        // Each character is picked from the 36-symbol set through NextSecureIndex,
                        // while the font choice below uses the ordinary Random.
                        string str = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ"[NextSecureIndex("0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ".Length)].ToString();

                        captchaSequence.Append(str);

                        Font f1 = new Font(fonts[rnd.Next(fonts.Length)], 15, FontStyle.Bold);

                        SizeF size1 = g.MeasureString(str, f1);

                        // Characters are placed left to right at i times the measured width of the
                        // current character, plus one; rnd.Next(3, 3) returns 3, so every
                        // character is drawn 3 pixels down.
                        g.DrawString(str, f1, Brushes.Green, i * size1.Width + 1, rnd.Next(3, 3));
                        f1.Dispose();
                    }

                    // luu lai ket qua
                    Session["Contact_strCap"] = captchaSequence.ToString();

                    // The file name comes from the client address with colons replaced by dashes,
                    // since IPv6 addresses contain colons that a file name cannot hold.
                    string clientKey = (Request.UserHostAddress ?? "").Replace(':', '-');
                    string relativePath = "../images/captcha/" + clientKey + ".gif";
                    // The tick count in the query string makes each image URL unique, so the
                    // browser fetches the rewritten file instead of a cached copy.
                    string relativePath4Img = "../images/captcha/" + clientKey + ".gif" + "?" + (DateTime.Now.Ticks).ToString();

                    bmp.Save(Server.MapPath(relativePath), System.Drawing.Imaging.ImageFormat.Gif);
                    imgCaptcha.ImageUrl = relativePath4Img;
                } // of Graphics
            } // of Bitmap
        }
        protected void imbReload_Click(object sender, ImageClickEventArgs e)
        {
            try
            {
                // The old code is cleared first, so if CreateCaptcha fails, no earlier code is
                // left to match against.
                Session["Contact_strCap"] = null;
                CreateCaptcha();
            }catch(Exception ex)
            {
                Console.WriteLine(ex.Message);
                Response.Redirect("../module/Home.aspx");
            }

        }
        protected void btnSendFeebback_Click(object sender, EventArgs e)
        {
            try { 
            // The match ignores case, so a typed lowercase letter is accepted for the uppercase
            // character drawn.
            if (txtCaptcha.Text.Equals(Session["Contact_strCap"].ToString(), StringComparison.OrdinalIgnoreCase))
            {
                _contact.ContactCreate(txtFullName.Text.Trim(), txtEmail.Text.Trim(), txtPhone.Text.Trim(), txtContent.Text.Trim());
                txtFullName.Text = "";
                txtEmail.Text = "";
                txtPhone.Text = "";
                txtContent.Text = "";
                txtCaptcha.Text = "";
                // A new captcha after a successful send means the code just used cannot submit
                // another message.
                CreateCaptcha();

                this.Page.ClientScript.RegisterStartupScript(typeof(System.Web.UI.Page), "alert", "<script language=javascript>alert('Đã gửi thư liên hệ tới trường.')</script>");
            }
            else
            {
                this.Page.ClientScript.RegisterStartupScript(typeof(System.Web.UI.Page), "alert", "<script language=javascript>alert('Mã xác nhận chưa đúng. \\n Vui lòng nhập mã xác nhận mới.')</script>");
            }
            }catch(Exception ex)
            {
                Console.WriteLine(ex.Message);
                Response.Redirect("../module/Home.aspx");
            }
        }

    }
}
