/*
 * Provides admin pages to list, add, update and delete dictionary words. OnActionExecuting runs
 * before each action and redirects to login unless the session role is "Admin". SignOut is exempt
 * so it can always clear the session. The list views read through the controller's own
 * MiniDicDataEntities context, while writes go through the injected IAdminRepository.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Mini_Dic.Models;

namespace Mini_Dic.Controllers
{
    public class AdminController : Controller
    {
        IAdminRepository rep;
        MiniDicDataEntities mdd = new MiniDicDataEntities();
        public AdminController(IAdminRepository obj)
        {
            rep = obj;
        }
        protected override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            // Setting filterContext.Result stops the requested action, so no action body runs for
            // a non-admin session.
            if ((string)Session["Type"] != "Admin" && filterContext.ActionDescriptor.ActionName != "SignOut")
            {
                filterContext.Result = Redirect("/Account/Login");
            }
        }
        public ActionResult Index()
        {
            return View(mdd.Dictionaries.ToList());
        }
        [HttpPost]
        public ActionResult AddWord(Dictionary d,string[] Syno)
        {
            for (int i = 0; i < Request.Files.Count; i++)
            {
                HttpPostedFileBase file = Request.Files[i];
                string fileName = Guid.NewGuid() + Path.GetFileName(file.FileName);

                d.Audio = fileName;
            }
                // Appends the extra synonyms after a comma. For example, "big" with
                // ["large","huge"] becomes "big,large,huge". A null Synonyms with ["a"] gives
                // ",a". Entries equal to the final one are added without a trailing comma.
                if (Syno != null)
                {
                    d.Synonyms = d.Synonyms + ",";
                    foreach (var a in Syno)
                    {
                        if (Syno[Syno.Length - 1].Equals(a))
                        {
                            d.Synonyms = d.Synonyms + a;
                        }
                        else
                        {
                            d.Synonyms = d.Synonyms + a + ",";
                        }
                    }
                }
                
            int data = rep.AddWord(d);
            // Code 4 means a rejected file and 1 a duplicate word; neither saves audio, and
            // TempData carries the message across the redirect.
            if (data==4)
            {
                TempData["Error"] = "Wrong File Uplaoded";
                return RedirectToAction("Index");
            }
            if (data == 1)
            {
                TempData["Error"] = "Word already exists";
                return RedirectToAction("Index");
            }
            // Runs only for codes other than 4 and 1, storing the last upload under ~/audios with
            // the name already placed in d.Audio.
            Request.Files[Request.Files.Count - 1].SaveAs(Server.MapPath("~/audios/" + d.Audio));
            return Redirect("/Dictionary/Dictionary");
        }
        public ActionResult Update()
        {
            ViewBag.Dic = mdd.Dictionaries.ToList();
            return View();
        }
        public ActionResult UpdateWord(int WordId)
        {
            Dictionary d= rep.findWord(WordId);
            return View("UpdateWord",d);
        }
        public ActionResult Updates(Dictionary d)
        {
            rep.update(d);
            return Redirect("/Dictionary/Dictionary");
        }
        public ActionResult Delete()
        {
            ViewBag.Dic = mdd.Dictionaries.ToList();
            return View();
        }
        public ActionResult DeleteWord(string WordId)
        {
            // WordId is passed to the repository as a string; success returns to the delete list,
            // failure goes to the dictionary search.
            bool deleted = rep.DeleteWord(WordId);
            if (deleted)
            {
                return RedirectToAction("Delete");
            }
            return Redirect("/Dictionary/Search");
        }
        public ActionResult SignOut()
        {
            // Clearing id and Type makes the admin check above fail on the next request.
            Session["id"] = null;
            Session["Type"] = null;
            return Redirect("/Home/Index");
        }
    }
}
