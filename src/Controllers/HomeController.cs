/*
 * Serves the public pages: a home page that shows news, movies and trailers together, search by
 * movie name, user sign-in and registration, plus two JSON endpoints for client-side checks. Data
 * work goes through the injected IUser, which is bound to User. The signed-in user is kept in
 * Session under "username" and "userid".
 */
using movie_project.Models;
using System.Web.Mvc;
using System;

namespace movie_project.Controllers
{
    public class HomeController : Controller
    {
        private IUser i;
        MovieDBEntities2 dbmovie = new MovieDBEntities2();
        public HomeController(IUser u)
        {
            i = u;
        }
        public ActionResult Index()
        {
            // The view model is a Tuple of the news, movie and video lists, in that order, which
            // the view reads as Item1, Item2 and Item3.
            return View(Tuple.Create(i.getNewsList(),i.getInfoList(),i.getVideosList()));
        }

        public ActionResult About()
        {
            return View();
        }

        public ActionResult Contact()
        {
            return View();
        }

        public ActionResult search()
        {
            // Needs an exact name match; any miss sends the visitor back to the home page.
            MovieInfo m = i.search(Request["t1"]);
            if (m != null)
            {
                return View(m);
            }
            return RedirectToAction("Index", "Home");
        }
        
        public ActionResult Login()
        {
            return View();
        }
        [HttpPost]
        public ActionResult Login(UserAccount u)
        {
            if (ModelState.IsValid)
            {
                if (i.Login(u))
                {
                    Session["username"] = "Hi " + u.Name;
                    Session["userid"] = u.Id;
                    return RedirectToAction("User1", "Home");
                }
                
                ModelState.AddModelError("error", "Error wrong password or login");
            }
            else
            {
                // Invalid input re-renders the form with the messages from UserAccountMetaData.
                return View("Login");           
            }
            return View("Login");
        }

        public ActionResult Register()
        {
            return View();
        }

        [HttpPost]
        public ActionResult Register(UserAccount u)
        {
            if (ModelState.IsValid)
            {
                // The confirmation comes from the separate "pass" field; Register compares it with
                // the plain password before hashing.
                string confirmPassword = Request["pass"];
                if (i.Register(u,confirmPassword))
                {
                    return RedirectToAction("Index", "Home");
                }
                else
                {
                    // Register returns false only when the two passwords differ, so this message
                    // covers every failure reaching here.
                    ModelState.AddModelError("error", "Password mismatch");
                    return View("Register");
                }
            }
            else
            {
                return View("Register");
            }
        }

        public ActionResult User1()
        {
            return View();
        }



        public ActionResult Logout()
        {

            Session["username"] = null;
            Session["userid"] = null;
            Session.Abandon();
            return RedirectToAction("Index");
        }
        public ActionResult Admin()
        {
            return RedirectToAction("login", "Admin");
        }

        /// <summary>
        /// Returns true when the name is already taken. AllowGet is needed because MVC refuses JSON
        /// responses to GET requests by default.
        /// </summary>
        public JsonResult CheckUserName()
        {
            string UserName = Request["UserName"];
            if (i.checkUserName(UserName))
            {
                return Json(true, JsonRequestBehavior.AllowGet);
            }
            else
                return Json(false, JsonRequestBehavior.AllowGet);
        }

        public JsonResult SearchByAjax()
        {
            string name = Request["MovieName"];
            MovieInfo m = i.search(name);
            if (m != null)
            {
                return Json(m,JsonRequestBehavior.AllowGet);
            }
            else
                return Json(null, JsonRequestBehavior.AllowGet);
            
        }

     



    }
}
