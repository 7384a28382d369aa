/*
 * Shows an album picked by a numeric ProductID, together with other albums and a paged comment
 * list, and handles posting, editing and deleting comments. Page_Load validates the ID and applies
 * any comment edit or delete before counting, so the counts include it. It then works out which
 * comment page and which group of five page links to show. The current group is kept in the
 * CurrentBar cookie between requests, and the query values page and a move between pages and
 * groups. btnPostComment_Click runs after Page_Load, reuses its _productID and redirects to the
 * last comment page.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using ralvenia.AppCode;

namespace ralvenia.module
{
    public class AlbumPhotoDetails : System.Web.UI.Page
    {
        protected Album _album = new Album();
        protected General _general = new General();
        protected Comment _comment = new Comment();
        protected HtmlForm form1;
        protected TextBox txtComment;
        protected Button btnPostComment;
        protected DataTable _dt;
        protected DataTable _dtOtherAlbum;
        protected DataTable _dtComment;
        protected DataSet _ds;
        protected string _productID;
        protected int _pageflag;
        protected int _totalPages;
        protected int _totalCommentNumber;
        protected int _totalBars;
        /// <summary>
        /// Groups of five page links are numbered from 1; _beginPage and _endPage hold the first
        /// and last page shown in the current group.
        /// </summary>
        protected int _currentbar = 1;
        protected int _beginPage;
        protected int _endPage;
        protected void Page_Load(object sender, EventArgs e)
        {
            String chkStr;
            Match match;
            if (Request.QueryString["ProductID"] != null)
            {
                chkStr = Request.QueryString["ProductID"];
                match = Regex.Match(chkStr, @"^[0-9]+$", RegexOptions.IgnoreCase);
                // Only up to four digits are accepted, so "123" passes while "12a" or "12345" go
                // to Home.aspx; without ProductID, _productID stays null.
                if (chkStr.Length <= 4 && match.Success)
                {
                    _productID = Request.QueryString["ProductID"].ToString();
                }
                else
                {
                    Response.Redirect("Home.aspx");
                }
            }
            try
            {
                _ds = _album.GetAlbumInformationImageByID(_productID);
                _dtOtherAlbum = _album.GetSomeAlbum("9", _productID);
                // The owner check sits last in the && chain, so it is called only after an edit
                // text, a comment ID and a status field were all posted.
                if (Request.Form["txtNewComment"] != "" && Request.Form["hidCommentID"] != null && Request.Form["hidStatus"] != null && _comment.checkCommentOwner(Session["username"].ToString(), Request.Form["hidCommentID"]))
                {
                    String idComment = Request.Form["hidCommentID"].ToString();
                    String newComment = Request.Form["txtNewComment"].ToString();
                    _comment.ContentCommentUpdate(idComment, newComment);
                }
                //Xoa binh luan
                if (Request.QueryString["b"] != null)
                {
                    // Only roles 1, 2, 5 and 7 may delete, and only an ID of at most four digits
                    // is passed on.
                    if (Session["role"].ToString() == "1" || Session["role"].ToString() == "2" || Session["role"].ToString() == "5" || Session["role"].ToString() == "7")
                    {
                        String idComm = Request.QueryString["b"].ToString();
                        Match matchComm = Regex.Match(idComm, @"^[0-9]+$", RegexOptions.IgnoreCase);
                        if (idComm.Length <= 4 && matchComm.Success)
                        {
                            _comment.CommentDelete(idComm);
                        }
                    }
                }
                _totalCommentNumber = _comment.TotalCommentOfOneProduct(_productID).GetValueOrDefault();
                _totalPages = _general.Divide(_totalCommentNumber, 10);
                _totalBars = _general.Divide(_totalPages, 5);
                if (Request.QueryString["page"] != null)
                {
                    chkStr = Request.QueryString["page"];
                    match = Regex.Match(chkStr, @"^[0-9]+$", RegexOptions.IgnoreCase);
                    if (chkStr.Length <= 4 && match.Success)
                    {
                        // At most four digits keeps the value within Int16, whose largest value is
                        // 32767.
                        _pageflag = System.Convert.ToInt16(chkStr);

                        // A page inside 1.._totalPages sets the group from Divide(page, 5) and
                        // saves it in the cookie; anything else, including 0, falls back to page 1
                        // of group 1.
                        if (_pageflag > 0 && _pageflag <= _totalPages)
                        {
                            _currentbar = _general.Divide(_pageflag, 5);
                            Response.Cookies["CurrentBar"].Value = _currentbar.ToString();
                        }
                        else
                        {
                            _pageflag = 1;
                            _currentbar = 1;
                            Response.Cookies["CurrentBar"].Value = _currentbar.ToString();
                        }
                    }
                }
                // With neither page nor a, as on a first visit, paging starts again at page 1 and
                // the cookie is reset.
                if (Request.QueryString["page"] == null && Request.QueryString["a"] == null)
                {
                    _currentbar = 1;
                    _pageflag = 1;
                    Response.Cookies["CurrentBar"].Value = "1";
                }
                // a=1 reads the group from the request cookie and moves forward unless it is
                // already at _totalBars. It then shows the first page of that group: group 2
                // becomes 3, and the page is (3-1)*5+1 = 11. Because this runs after the page
                // block, a overrides page when both are given.
                if (Request.QueryString["a"] != null && Request.QueryString["a"] == "1")
                {
                    _currentbar = System.Int16.Parse(Request.Cookies["CurrentBar"].Value);
                    if (_currentbar < _totalBars)
                    {
                        _currentbar++;
                        Response.Cookies["CurrentBar"].Value = _currentbar.ToString();
                    }
                    _pageflag = ((_currentbar - 1) * 5) + 1;
                }
                // a=-1 mirrors this but stops at group 1: group 3 becomes 2, showing page 6.
                if (Request.QueryString["a"] != null && Request.QueryString["a"] == "-1")
                {
                    _currentbar = System.Int16.Parse(Request.Cookies["CurrentBar"].Value);
                    if (_currentbar > 1)
                    {
                        _currentbar--;
                        Response.Cookies["CurrentBar"].Value = _currentbar.ToString();
                    }
                    _pageflag = ((_currentbar - 1) * 5) + 1;
                }
                _dtComment = _comment.GetCommentPaged(_pageflag, 10, _productID);
                // For group 3 this gives pages 11 to 15, cut down to 11 to 13 when there are only
                // 13 pages.
                _beginPage = ((_currentbar - 1) * 5) + 1;
                _endPage = _currentbar * 5;
                if (_endPage > _totalPages)
                {
                    _endPage = _totalPages;
                }
                Session["Common_articleTypeID"] = "1";

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Response.Redirect("../module/Home.aspx");
            }
        }

        protected void btnPostComment_Click(object sender, EventArgs e)
        {
            //add binh luan
            try
            {
                // Adds the comment under the session member, then counts the pages again so the
                // redirect lands on the page numbered _totalPages.
                bool cmt = _comment.CommentCreate(_productID, Session["memberID"].ToString(), txtComment.Text.Trim());
                txtComment.Text = "";
                _totalCommentNumber = _comment.TotalCommentOfOneProduct(_productID).GetValueOrDefault();
                _totalPages = _general.Divide(_totalCommentNumber, 10);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Response.Redirect("../module/Home.aspx");
            }
            // Reached only when the try block succeeds, because the redirect in the catch ends the
            // response first.
            Response.Redirect("AlbumPhotoDetails.aspx?ProductID=" + _productID + "&Comment=1&page=" + _totalPages);
        }
    }

}
