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
        AppDomain.CurrentDomain.SetData("DataDirectory", Directory.CreateDirectory(Path.GetTempPath() + Guid.NewGuid()).FullName);
        Db.Database.ExecuteSqlCommand(File.ReadAllText("../../../../src/App_Data/MiniDic.sql"));
        Context.Setup(c => c.Session[It.IsAny<string>()]).Returns((string k) => Session.ContainsKey(k) ? Session[k] : null);
        Context.SetupSet(c => c.Session[It.IsAny<string>()] = It.IsAny<object>()).Callback((string k, object v) => Session[k] = v);
        Context.Setup(c => c.Server.MapPath(It.IsAny<string>())).Returns((string p) => p);
        Context.Setup(c => c.Request.Files.Count).Returns(1);
        Context.Setup(c => c.Request.Files[0]).Returns(Upload.Object);
    }

    MiniDicDataEntities Db => new();

    void Seed(params object[] rows)
    {
        var db = Db;
        foreach (var row in rows)
        {
            db.Set(row.GetType()).Add(row);
        }
        db.SaveChanges();
    }

    T Join<T>(T controller, string file = null) where T : Controller
    {
        Upload.Setup(f => f.FileName).Returns(file);
        controller.ControllerContext = new ControllerContext { HttpContext = Context.Object };
        return controller;
    }

    object Model(ActionResult result) => ((ViewResult)result).Model;

    string Url(ActionResult result) => ((RedirectResult)result).Url;

    [Fact]
    public void RegisterThenLogInCheckTheNameAndSignOut()
    {
        var account = Join(new AccountController(new UserRepository()), "me.png");
        account.RegisterRequest(new User { Name = "ann", Passwords = "pw" });
        Upload.Verify(f => f.SaveAs("~/image/me.png"));
        Assert.Equal("Error", ((ViewResult)account.LoginRequest("ann", "no")).ViewData["Error"]);
        Assert.Equal("/Home/Index", Url(account.LoginRequest("ann", "pw")));
        Assert.Equal(new object[] { 1, "User", "me.png" }, Session.Values);
        Context.Setup(c => c.Request["UserName"]).Returns("ann");
        Assert.Equal(true, account.CheckUserName().Data);
        Join(new AdminController(new AdminRepository())).SignOut();
        Assert.Null(Session["id"] ?? Session["Type"]);
    }

    [Fact]
    public void RegisterAndAddWordRefuseWhatIsTakenAndOtherFiles()
    {
        Seed(new User { Name = "ann", Email = "a@x" }, new Dictionary { Word = "glad" });
        var users = new UserRepository();
        var words = new AdminRepository();
        Assert.Equal(1, users.RegisterRequest(new User { Name = "ann", Email = "b@x" }));
        Assert.Equal(2, users.RegisterRequest(new User { Name = "bob", Email = "a@x" }));
        Assert.Equal(3, users.RegisterRequest(new User { Name = "ann", Email = "a@x" }));
        Assert.Equal(4, users.RegisterRequest(new User { Name = "bob", Picture = "p.gif" }));
        Assert.Equal(1, words.AddWord(new Dictionary { Word = "glad", Audio = "b.mp3" }));
        Assert.Equal(4, words.AddWord(new Dictionary { Word = "sad", Audio = "b.wav" }));
    }

    [Fact]
    public void AdminAddsListsEditsAndDeletesAWord()
    {
        var admin = Join(new AdminController(new AdminRepository()), "glad.mp3");
        Assert.Equal("/Dictionary/Dictionary", Url(admin.AddWord(new Dictionary { Synonyms = "a" }, new[] { "b", "c" })));
        Upload.Verify(f => f.SaveAs("~/audios/glad.mp3"));
        var word = ((List<Dictionary>)Model(admin.Index())).Single();
        Assert.Equal("a,b,c", word.Synonyms);
        Assert.Single((List<Dictionary>)((ViewResult)admin.Update()).ViewData["Dic"]);
        Assert.Single((List<Dictionary>)((ViewResult)admin.Delete()).ViewData["Dic"]);
        word = (Dictionary)Model(admin.UpdateWord(word.Id));
        word.Meaning = "joy";
        admin.Updates(word);
        Assert.Equal("joy", Db.Dictionaries.Single().Meaning);
        Seed(new UserWord { WordId = word.Id });
        Assert.Equal("Delete", ((RedirectToRouteResult)admin.DeleteWord(word.Id + "")).RouteValues["action"]);
        Assert.Empty(Db.UserWords);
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
        Seed(new UserDictionary { UserId = 6 }, new UserWord { UserDicId = 1, UserId = 6, WordId = 1 });
        Session["id"] = 5;
        var home = Join(new HomeController(new HomeRepository()));
        home.AddDictionary(new UserDictionary());
        dic.AddUserWord(2, 1);
        Assert.Equal("glad", ((List<UserDictionary>)Model(home.Index())).Single().UserWords.Single().Dictionary.Word);
        home.DeleteWord(1, 1);
        home.DeleteDic(1);
        home.DeleteWord(1, 2);
        Assert.Equal(1, Db.UserWords.Single().UserDicId);
        Seed(new UserWord { UserDicId = 2 });
        Assert.Equal("/Home/Index", Url(home.DeleteDic(2)));
        Assert.Equal(1, Db.UserDictionaries.Single().Id);
        Assert.Single(Db.UserWords);
    }
}
