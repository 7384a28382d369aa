/*
 * Gathers data for the shared sidebar on every request: recent articles, albums, videos, shared
 * links, article subtypes for the current section, school information and two counters from
 * application state. Any failure, including a missing session or application value, redirects to
 * the error page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using ralvenia.AppCode;

namespace ralvenia.module
{
    public partial class Fontend : System.Web.UI.MasterPage
    {
        #region Private and Protected members

        private AppCode.Article _article = new AppCode.Article();
        private ImageAlbum _imageAlbum = new ImageAlbum();
        private VideoClip _videoClip = new VideoClip();
        private Album _album = new Album();
        protected General _general = new General();
        private Link _link = new Link();
        private Class _school = new Class();
        protected DataTable _dt;
        protected DataTable _dtAlbum;
        protected DataTable _dtVideo;
        protected DataTable _dttLink;
        protected DataTable _dttArticleSubType;
        protected DataRow _dtrSchoolInfo;
        protected string _onlineUsers = "";
        protected string _hits = "";

        #endregion
        
        protected void Page_Load(object sender, EventArgs e)
        {
            //get data for right control
            try
            {
                _dt = _article.GetSomeArticle("9");
                _dtAlbum = _album.GetSomeAlbum("12", "0");
                _dtVideo = _videoClip.GetSomeVideo("5");
                _dttLink = _link.GetAllShareLink();
                // Content pages set Session Common_articleTypeID in their own Page_Load, which
                // runs before the master's, so the subtype list follows the page being shown.
                _dttArticleSubType = _article.GetArticleSubType(this.Session["Common_articleTypeID"].ToString());
                _dtrSchoolInfo = _school.GetSchoolInformation();
                // OnlineUsers and Hits are read from application state as text for display.
                _onlineUsers = this.Application["OnlineUsers"].ToString();
                _hits = this.Application["Hits"].ToString();
            }
            catch (Exception)
            {
                Response.Redirect("../module/ErrorPage.aspx");
            }
        }
    }
}
