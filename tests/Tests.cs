/*
 * Integration tests that run the controllers against a fresh database built for each test from the
 * project's SQL script, with the HTTP context mocked. Session is a plain in-memory dictionary,
 * uploads go through one shared mocked posted file, and MapPath returns its input. Each test
 * chains its steps, so later assertions depend on the database and session state that earlier
 * calls left behind.
 */
using Mini_Dic.Controllers;
using Mini_Dic.Models;
using Moq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Xunit;

namespace Mini_Dic.Tests;

public class Tests
{
    Dictionary<string, object> Session = new();
    Mock<HttpContextBase> Context = new();
    Mock<HttpPostedFileBase> Upload = new();

    public Tests()
    {
        // Points DataDirectory at a new, uniquely named temp folder, so each test instance gets
        // its own database before the schema script runs.
        AppDomain.CurrentDomain.SetData("DataDirectory", Directory.CreateDirectory(Path.GetTempPath() + Guid.NewGuid()).FullName);
        Db.Database.ExecuteSqlCommand(File.ReadAllText("../../../../src/App_Data/MiniDic.sql"));
        // Session reads and writes are routed to the Session dictionary. This getter returns null
        // for a missing key, but indexing the dictionary directly throws.
        Context.Setup(c => c.Session[It.IsAny<string>()]).Returns((string k) => Session.ContainsKey(k) ? Session[k] : null);
        Context.SetupSet(c => c.Session[It.IsAny<string>()] = It.IsAny<object>()).Callback((string k, object v) => Session[k] = v);
        // MapPath returns the virtual path unchanged, so SaveAs receives "~/image/..." or
        // "~/audios/..." and Verify can match that exact path.
        Context.Setup(c => c.Server.MapPath(It.IsAny<string>())).Returns((string p) => p);
        Context.Setup(c => c.Request.Files.Count).Returns(1);
        Context.Setup(c => c.Request.Files[0]).Returns(Upload.Object);
    }

    /// <summary>
    /// A new context on every access, so each read queries the database instead of entities tracked
    /// earlier.
    /// </summary>
    MiniDicDataEntities Db => new();

    /// <summary>
    /// Adds each row to the set for its runtime type and saves them all in one call.
    /// </summary>
    void Seed(params object[] rows)
    {
        var db = Db;
        foreach (var row in rows)
        {
            db.Set(row.GetType()).Add(row);
        }
        db.SaveChanges();
    }

    /// <summary>
    /// Upload is shared, so each Join replaces the file name for all later requests. Leaving out
    /// file gives a null name.
    /// </summary>
    T Join<T>(T controller, string file = null) where T : Controller
    {
        Upload.Setup(f => f.FileName).Returns(file);
        controller.ControllerContext = new ControllerContext { HttpContext = Context.Object };
        return controller;
    }

    /// <summary>
    /// These casts also act as assertions: any other result type throws InvalidCastException and
    /// fails the test.
    /// </summary>
    object Model(ActionResult result) => ((ViewResult)result).Model;

    string Url(ActionResult result) => ((RedirectResult)result).Url;

    object Action(ActionResult result) => ((RedirectToRouteResult)result).RouteValues["action"];

    [Fact]
    public void RegisterThenLogInCheckTheNameAndSignOut()
    {
        var account = Join(new AccountController(new UserRepository()), "me.png");
        account.RegisterRequest(new User { Name = "ann", Email = "a@x", Passwords = "pw" });
        var ann = Db.Users.Single();
        Upload.Verify(f => f.SaveAs("~/image/" + ann.Picture));
        Assert.NotEqual("pw", ann.Passwords);
        Assert.Equal("Error", ((ViewResult)account.LoginRequest("ann", "no")).ViewData["Error"]);
        Assert.Equal("/Home/Index", Url(account.LoginRequest("ann", "pw")));
        // Compares values in insertion order, so login must store the id, then the type, then the
        // picture. Ann got id 1 in the empty database.
        Assert.Equal(new object[] { 1, "User", ann.Picture }, Session.Values);
        Context.Setup(c => c.Request["UserName"]).Returns("ann");
        Assert.Equal(true, account.CheckUserName().Data);
        Join(new AdminController(new AdminRepository())).SignOut();
        // Reading an absent key from the plain dictionary throws, so this passes only if SignOut
        // wrote both keys, for example as null, through the mocked setter.
        Assert.Null(Session["id"] ?? Session["Type"]);
        Join(account, "p.gif");
        account.RegisterRequest(new User { Name = "ann" });
        Assert.Equal("User Name Already Exist", account.TempData["Error"]);
        account.RegisterRequest(new User { Name = "bob" });
        Assert.Equal("Wrong file uploaded", account.TempData["Error"]);
        // Only the first registration saved a picture. The duplicate name and the .gif file both
        // stop before SaveAs.
        Upload.Verify(f => f.SaveAs(It.IsAny<string>()), Times.Once());
    }

    [Fact]
    public void OnlyAnAdminAddsListsEditsAndDeletesAWord()
    {
        var admin = Join(new AdminController(new AdminRepository()), "b.wav");
        // Calls the controller's own action filter directly. Without an "Admin" Type in the
        // session, it sets a redirect to the login page.
        var filter = new ActionExecutingContext { ActionDescriptor = new Mock<ActionDescriptor>().Object };
        ((IActionFilter)admin).OnActionExecuting(filter);
        Assert.Equal("/Account/Login", Url(filter.Result));
        Session["Type"] = "Admin";
        // The filter context is reused, so the earlier redirect is cleared before checking that an
        // admin passes.
        filter.Result = null;
        ((IActionFilter)admin).OnActionExecuting(filter);
        Assert.Null(filter.Result);
        Assert.Equal("Index", Action(admin.AddWord(new Dictionary(), null)));
        Assert.Equal("Wrong File Uplaoded", admin.TempData["Error"]);
        Upload.Verify(f => f.SaveAs(It.IsAny<string>()), Times.Never());
        Join(admin, "glad.mp3");
        // The form's Synonyms and the extra array are joined: "a" plus b and c gives "a,b,c".
        Assert.Equal("/Dictionary/Dictionary", Url(admin.AddWord(new Dictionary { Word = "glad", Synonyms = "a" }, new[] { "b", "c" })));
        admin.AddWord(new Dictionary { Word = "glad" }, null);
        Assert.Equal("Word already exists", admin.TempData["Error"]);
        var word = ((List<Dictionary>)Model(admin.Index())).Single();
        // The stored audio name differs from the uploaded one, and the file is saved under the
        // stored name.
        Assert.NotEqual("glad.mp3", word.Audio);
        Upload.Verify(f => f.SaveAs("~/audios/" + word.Audio));
        Assert.Equal("a,b,c", word.Synonyms);
        Assert.Single((List<Dictionary>)((ViewResult)admin.Update()).ViewData["Dic"]);
        word = (Dictionary)Model(admin.UpdateWord(word.Id));
        word.Meaning = "joy";
        admin.Updates(word);
        Assert.Equal("joy", Db.Dictionaries.Single().Meaning);
        Seed(new UserWord { WordId = word.Id });
        // A word still kept in a user's dictionary can be deleted, and its UserWord rows go with
        // it.
        Assert.Equal("Delete", Action(admin.DeleteWord(word.Id + "")));
        Assert.Empty(Db.UserWords);
        // A second delete finds no word and redirects to the search page instead.
        Assert.Equal("/Dictionary/Search", Url(admin.DeleteWord(word.Id + "")));
    }

    [Fact]
    public void SearchFindsWordsThatUsersKeepInTheirOwnDictionariesOnly()
    {
        Seed(new Dictionary { Word = "glad", Synonyms = "happy" }, new Dictionary { Word = "gladness" }, new Dictionary { Word = "happy", Synonyms = "glad" });
        var dic = Join(new DictionaryController(new DicRepository()));
        Assert.Null(Model(dic.Search("sad")));
        var found = (ViewResult)dic.Search("glad");
        Assert.Equal("happy", ((Dictionary)found.Model).Synonyms);
        Assert.Equal("happy", ((List<Dictionary>)found.ViewData["Synonyms"]).Single().Word);
        Assert.Equal(new[] { "glad", "gladness" }, dic.SearchPart("gla").Data);
        Assert.Equal(3, ((List<Dictionary>)Model(dic.Dictionary())).Count);
        // User 6 owns dictionary 1 holding word 1 (glad). The session user is 5, so AddDictionary
        // creates dictionary 2 for user 5, and AddUserWord(2, 1) puts glad into it.
        Seed(new UserDictionary { UserId = 6 }, new UserWord { UserDicId = 1, UserId = 6, WordId = 1 });
        Session["id"] = 5;
        var home = Join(new HomeController(new HomeRepository()));
        home.AddDictionary(new UserDictionary());
        dic.AddUserWord(2, 1);
        Assert.Equal("glad", ((List<UserDictionary>)Model(home.Index())).Single().UserWords.Single().Dictionary.Word);
        // The first two calls target user 6's entries, and the owner check refuses them.
        // DeleteWord(1, 2) then removes user 5's own entry.
        home.DeleteWord(1, 1);
        home.DeleteDic(1);
        home.DeleteWord(1, 2);
        // Only user 6's entry in dictionary 1 remains.
        Assert.Equal(1, Db.UserWords.Single().UserDicId);
        Seed(new UserWord { UserDicId = 2 });
        // Deleting dictionary 2 also removes the UserWord seeded into it, which leaves dictionary
        // 1 and its single entry.
        Assert.Equal("/Home/Index", Url(home.DeleteDic(2)));
        Assert.Equal(1, Db.UserDictionaries.Single().Id);
        Assert.Single(Db.UserWords);
    }
}
