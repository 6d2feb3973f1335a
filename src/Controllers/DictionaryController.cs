/*
 * Serves the word dictionary pages: a full listing, exact-word search with related data, prefix
 * suggestions as JSON, and adding a found word to one of the signed-in user's dictionaries.
 * Queries run either through the injected repository or directly on a context the controller
 * creates itself.
 */
using Mini_Dic.Models;
using System.Linq;
using System.Web.Mvc;

namespace Mini_Dic.Controllers
{
    public class DictionaryController : Controller
    {
        IDicRepository rep;
        MiniDicDataEntities mdd = new MiniDicDataEntities();

        public DictionaryController(IDicRepository obj)
        {
            rep = obj;
        }
        public ActionResult Dictionary()
        {
            return View(mdd.Dictionaries.ToList());
        }
        public ActionResult Search(string Words)
        {
            if (string.IsNullOrEmpty(Words))
            {
                // An empty or missing term renders the view with no model and no ViewBag data.
                return View();
            }
            ViewBag.Words = Words;
            ViewBag.Synonyms = rep.SearchSynonym(Words);
            int? id = (int?)Session["id"];
            ViewBag.Dics = mdd.UserDictionaries.Where(x => x.UserId == id).ToList();
            return View(rep.SearchWords(Words));
        }
        public JsonResult SearchPart(string Words)
        {
            return Json(rep.SearchPart(Words), JsonRequestBehavior.AllowGet);
        }
        [HttpPost]
        public ActionResult AddUserWord(int dicid, int wordid)
        {
            // Needs a signed-in session; the cast to int throws when Session["id"] is null.
            rep.AddUserWord(dicid, (int)Session["id"], wordid);
            return Redirect("/Home/Index");
        }
    }
}
