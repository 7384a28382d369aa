/*
 * Shows a member's profile to any signed-in user. On the first request, the MemberID query value
 * is passed to loadMemberInformation, which fills the labels and avatar from one member row. A
 * user with an empty memberID gets a sign-in message written into the response. Lookup errors
 * write a system-error message instead of redirecting.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using ralvenia.AppCode;

namespace ralvenia.module
{
public class ProfileInfo : System.Web.UI.Page
{
	protected DataRow _dtrMember;
	
	private string _memberID;
	private Member _member = new Member();

	protected System.Web.UI.WebControls.Image imgMember;
	protected Label lblFullName;
	protected Label lblSex;
	protected Label lblBirthday;
	protected Label lblEmail;
	protected Label lblCareer;
    
	protected void Page_Load(object sender, System.EventArgs e)
	{
		
		try
		{
			this._memberID = this.Session["memberID"].ToString();
			if (this._memberID != "")
			{
				if (!base.IsPostBack)
				{
					try
					{
						if (base.Request.QueryString["MemberID"] != null && base.Request.QueryString["MemberID"].ToString() != "")
						{
							this.loadMemberInformation(base.Request.QueryString["MemberID"].ToString());
						}
					}
					catch (Exception ex)
					{
						Console.Write(ex.Message);
						base.Response.Write("<br/><br/><br/><h2>Có lỗi hệ thống hay lỗi mạng.</h2><br/><br/><br/>");
					}
				}
			}
			else
			{
				base.Response.Write("<br/><br/><br/><h2>Bạn phải đăng nhập mới có thể truy cập thông tin thành viên.</h2><br/><br/><br/>");
			}
		}
		catch (Exception ex2)
		{
			Console.WriteLine(ex2.Message);
			Response.Redirect("../module/Home.aspx");
		}
	}
	private void loadMemberInformation(string memberID)
	{
		this._dtrMember = this._member.GetMemberDetails(memberID);
		this.lblFullName.Text = this._dtrMember["FullName"].ToString();
		this.lblBirthday.Text = this._dtrMember["Birthday"].ToString();
		this.lblEmail.Text = this._dtrMember["Email"].ToString();
		// A stored "0" shows "Nữ"; any other value shows "Nam".
		this.lblSex.Text = ((this._dtrMember["Sex"].ToString() == "0") ? "Nữ" : "Nam");
		this.lblCareer.Text = this._dtrMember["Career"].ToString();
		// An empty Avatar falls back to icon-avatar.png. The tick count appended as a query string
		// makes the URL differ on every load, so the browser fetches the image again after an
		// avatar change.
		this.imgMember.ImageUrl = ("../images/avatar/teacher_parents/" + ((this._dtrMember["Avatar"].ToString() == "") ? "icon-avatar.png" : this._dtrMember["Avatar"].ToString()) + "?" + DateTime.Now.Ticks);
	}
	
	 
}
}
