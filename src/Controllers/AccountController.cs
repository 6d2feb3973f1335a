/*
 * Handles login and registration against an IUserRepository passed to the constructor.
 * LoginRequest stores the user's id and role in session, and the picture name for ordinary users.
 * AdminController's filter reads the role from Session["Type"]. RegisterRequest gives the upload a
 * GUID-prefixed name, forces the role to "User", asks the repository to register, and writes the
 * file under ~/image only on code 0. Other codes send a TempData message back to Register.
 */
using Mini_Dic.Models;
using System;
using System.IO;
using System.Web;
using System.Web.Mvc;

namespace Mini_Dic.Controllers
{
    public class AccountController : Controller
    {
        IUserRepository rep;

        public AccountController(IUserRepository obj)
        {
            rep = obj;
        }
        // GET: Account
        public ActionResult Login()
        {
            ViewBag.Error = null;
            return View();
        }
        public ActionResult LoginRequest(string Name, string Password)
        {
            // A null user means the name and password did not match; the Login view is rendered
            // directly rather than redirected to, so ViewBag.Error reaches it.
            User u= rep.LoginRequest(Name, Password);
            if (u==null)
            {
                ViewBag.Error = "Error";
                return View("Login");
            }
            Session["id"] = u.Id;
            // A type other than "User" or "Admin" still sets Session["id"] but leaves
            // Session["Type"] unset, so the admin filter rejects it.
            if (u.Type == "User")
            {
                Session["Type"] = "User";
                Session["Picture"]=u.Picture;
            }
            else if(u.Type=="Admin")
            {
                Session["Type"] = "Admin";
            }
            return Redirect("/Home/Index");
        }
        public ActionResult Register()
        {
           
            ViewBag.Error = "null";
            return View();
        }
        [HttpPost]
        public ActionResult RegisterRequest(User u)
        {
            // Each file overwrites u.Picture, so with several uploads only the last generated name
            // is kept; the GUID prefix keeps same-named uploads apart on disk.
            for (int i = 0; i < Request.Files.Count; i++)
            {
                HttpPostedFileBase file = Request.Files[i];
                string fileName = Guid.NewGuid() + Path.GetFileName(file.FileName);
                u.Picture = fileName;
            }
            u.Type = "User";
            int data=rep.RegisterRequest(u);
            // Codes handled: 0 registered, 1 name taken, 2 email taken, 3 both taken, 4 bad file,
            // -1 exception; any other value shows Login without saving a file.
            if (data==0)
            {
                Request.Files[Request.Files.Count - 1].SaveAs(Server.MapPath("~/image/" + u.Picture));
                ViewBag.Error = null;
                return View("Login");
            }
            else if(data==1)
            {
                // TempData is used because RedirectToAction starts a new request, which loses
                // ViewBag values set here.
                TempData["Error"] = "User Name Already Exist";
                ViewBag.Error = "1";
                return RedirectToAction("Register");
            }
            else if (data == 2)
            {
                TempData["Error"] = "Email Already Exists";
                ViewBag.Error = "2";
                return RedirectToAction("Register");
            }
            else if(data==3)
            {
                ViewBag.Error = "3";
                TempData["Error"] = " User Name with the Email Already Exists";
                return RedirectToAction("Register");
            }
            
            else if (data == -1)
            {
               
                TempData["Error"] = "Exception";
                return RedirectToAction("Register");
            }
            else if(data == 4)
            {
                ViewBag.Error = "4";
                TempData["Error"] = "Wrong file uploaded";
                return RedirectToAction("Register");
            }
            else
            {
                ViewBag.Error = null;
                return View("Login");
            }
        }
        public JsonResult CheckUserName()
        {
            string userName = Request["UserName"].ToString();
            // Answers true when checkUser reports the name as taken and false otherwise; AllowGet
            // lets a GET request receive the JSON.
            bool taken = rep.checkUser(userName);
            if(taken)
            {
                return Json(true, JsonRequestBehavior.AllowGet);
            }
            else
            {
                return Json(false, JsonRequestBehavior.AllowGet);
            }
        }
    }
}
