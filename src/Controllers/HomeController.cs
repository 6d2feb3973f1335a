/*
 * Shows and changes the signed-in user's own dictionaries. The user id is always read from
 * Session["id"], and every change redirects back to the index.
 */
using Mini_Dic.Models;
using System.Linq;
using System.Web.Mvc;

namespace Mini_Dic.Controllers
{
    public class HomeController : Controller
    {
        IHomeRepository rep;
        MiniDicDataEntities mdd = new MiniDicDataEntities();

        public HomeController(IHomeRepository obj)
        {
            rep = obj;
        }
        public ActionResult Index()
        {
            int? id = (int?)Session["id"];
            return View(mdd.UserDictionaries.Where(x => x.UserId == id).ToList());
        }
        [HttpPost]
        public ActionResult AddDictionary(UserDictionary ud)
        {
            // The owner comes from the session and overrides any UserId bound from the form.
            ud.UserId = (int)Session["id"];
            rep.AddDictionary(ud);
            return Redirect("/Home/Index");
        }
        public ActionResult DeleteDic(int id)
        {
            // The repository's result is ignored, so a dictionary the user doesn't own still
            // redirects quietly.
            rep.DeleteDic(id, (int)Session["id"]);
            return Redirect("/Home/Index");
        }
        public ActionResult DeleteWord(int WordId, int DicId)
        {
            rep.DeleteWord(WordId, DicId, (int)Session["id"]);
            return Redirect("/Home/Index");
        }
    }
}
