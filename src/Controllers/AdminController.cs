/*
 * Runs the admin side of the site: signing in, then inserting, updating and deleting movies, news
 * items and trailers. OnActionExecuting runs before every action and sends the request to login
 * unless Session["admin"] is set. POST actions save any uploaded files under ~/Files or ~/Video
 * and point the model's picture or link field at the saved relative path. They then pass the model
 * to the injected IAdmin, whose result decides between AdminPage and the form again. Updates take
 * two steps: the GET form of UpdateCommit or UpdateNewsCommit finds a record by the "t1" request
 * field and shows it, and the POST writes the edited copy back.
 */
using movie_project.Models;
using System;
using System.IO;
using System.Web;
using System.Web.Mvc;


namespace movie_project.Controllers
{
    public class AdminController : Controller
    {
        /// <summary>
        /// Comes in through the constructor; the Ninject kernel setup binds IAdmin to Admin.
        /// </summary>
        private IAdmin i;
        MovieDBEntities2 dbmovie = new MovieDBEntities2();
        public AdminController(IAdmin a)
        {
            i = a;
        }

        protected override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            string action = filterContext.ActionDescriptor.ActionName;
            // Index and login are left reachable without a session because the redirect target
            // itself must not be redirected, or the request would loop.
            if (Session["admin"] == null && action != "Index" && action != "login")
            {
                // Setting Result here stops the requested action from running at all.
                filterContext.Result = RedirectToAction("login");
            }
        }

        public ActionResult Index()
        {
            return RedirectToAction("login");
        }
        public ActionResult login()
        {
            return View();
        }
        [HttpPost]
        public ActionResult login(AdminAccount s)
        {
            // Sets three session keys; "admin" is the one the filter checks, while "username" and
            // "userid" are the same keys the user login uses.
            if (i.login(s))
            {
                Session["username"] = "Hi " + s.Name;
                Session["userid"] = s.Id;
                Session["admin"] = s.Name;
                return RedirectToAction("AdminPage", "Admin");
            }
            ModelState.AddModelError("error", "Username or Passoword is wrong!!!!!");
            return View("login");
        }


        public ActionResult logout()
        {
            Session["username"] = null;
            Session["userid"] = null;
            Session.Abandon();
            return RedirectToAction("Index", "Home");
        }
        public ActionResult AdminPage()
        {
            return View();
        }
        public ActionResult Insert()
        {
            return View();
        }
        [HttpPost]
        public ActionResult Insert(MovieInfo m)
        {
            // Each uploaded file overwrites m.Picture, so with several files the last one wins,
            // and with none Picture keeps whatever the form bound. Path.GetFileName drops any
            // client directory, so "C:\pics\a.jpg" is saved as ~/Files/a.jpg and stored as
            // "Files/a.jpg".
            for (int j = 0; j < Request.Files.Count; j++)
            {
                HttpPostedFileBase hpPostedfileBase = Request.Files[j];
                string file = Path.GetFileName(hpPostedfileBase.FileName);
                hpPostedfileBase.SaveAs(Server.MapPath("~/Files/" + file));
                m.Picture = "Files/" + file;
            }

            i.Insert(m);
            return RedirectToAction("AdminPage", "Admin");

        }
        public ActionResult Update()
        {
            return View();
        }

        public ActionResult UpdateCommit()
        {
            // The text box named t1 holds the exact movie name; an unmatched name returns to the
            // Update form.
            string name = Request["t1"];
            MovieInfo m = i.Update(name);

            if (m != null)
            {
                return View(m);
            }
            return RedirectToAction("Update", "Admin");
        }

        [HttpPost]
        public ActionResult UpdateCommit(MovieInfo m)
        {
            for (int j = 0; j < Request.Files.Count; j++)
            {
                HttpPostedFileBase hpPostedfileBase = Request.Files[j];
                // An empty FileName means the file input was left blank, so the Picture value
                // posted with the form is kept.
                if (hpPostedfileBase.FileName != "")
                {
                    string file = Path.GetFileName(hpPostedfileBase.FileName);
                    hpPostedfileBase.SaveAs(Server.MapPath("~/Files/" + file));

                    m.Picture = "Files/" + file;
                }

            }

            // Admin.Update finds the stored movie by Name, so the posted Name picks the record
            // instead of renaming it.
            if (i.Update(m))
            {
                return RedirectToAction("AdminPage", "Admin");
            }
            else
                return RedirectToAction("Update", "Admin");
        }

        public ActionResult Delete()
        {
            return View();
        }

        [HttpPost]
        public ActionResult Delete(MovieInfo m)
        {
            // The movie to delete is matched by Name only.
            if (i.Delete(m))
            {
                return RedirectToAction("AdminPage", "Admin");
            }
            else
                return RedirectToAction("Delete", "Admin");
        }

        public ActionResult InsertNews()
        {
            return View();
        }

        [HttpPost]
        public ActionResult InsertNews(MovieNew m)
        {
            // Same upload handling as Insert, but the path goes into the news item's Pic field.
            for (int j = 0; j < Request.Files.Count; j++)
            {
                HttpPostedFileBase hpPostedfileBase = Request.Files[j];
                string file = Path.GetFileName(hpPostedfileBase.FileName);
                hpPostedfileBase.SaveAs(Server.MapPath("~/Files/" + file));
                m.Pic = "Files/" + file;
            }
            i.InsertNews(m);
            return RedirectToAction("AdminPage", "Admin");
        }

        public ActionResult DeleteNews()
        {
            return View();
        }

        [HttpPost]
        public ActionResult DeleteNews(MovieNew m)
        {
            // News items are matched for deletion by Headline.
            if (i.DeleteNews(m))
            {
                return RedirectToAction("AdminPage", "Admin");
            }
            return RedirectToAction("DeleteNews", "Admin");
        }

        public ActionResult UpdateNews()
        {
            return View();
        }

        public ActionResult UpdateNewsCommit()
        {
            string name = Request["t1"];
            // Looks the news item up by its exact headline from the t1 field.
            MovieNew m = i.UpdateNews(name);

            if (m != null)
            {
                return View(m);
            }
            return RedirectToAction("UpdateNews", "Admin");
        }

        [HttpPost]
        public ActionResult UpdateNewsCommit(MovieNew m)
        {
            for (int j = 0; j < Request.Files.Count; j++)
            {
                HttpPostedFileBase hpPostedfileBase = Request.Files[j];
                if (hpPostedfileBase.FileName != "")
                {
                    string file = Path.GetFileName(hpPostedfileBase.FileName);
                    hpPostedfileBase.SaveAs(Server.MapPath("~/Files/" + file));

                    m.Pic = "Files/" + file;
                }

            }

            // Unlike the movie update, this one matches by Id, so the headline can be changed, but
            // the Id must be posted with the form.
            if (i.UpdateNews(m))
            {
                return RedirectToAction("AdminPage", "Admin");
            }
            return RedirectToAction("UpdateNews", "Admin");
        }



        public ActionResult InsertTrailer()
        {
            return View();
        }
        [HttpPost]
        public ActionResult InsertTrailer(Video v)
        {
            // Trailer files go under ~/Video, and the relative path is stored in Link.
            for (int j = 0; j < Request.Files.Count; j++)
            {
                HttpPostedFileBase hpPostedfileBase = Request.Files[j];
                string file = Path.GetFileName(hpPostedfileBase.FileName);
                hpPostedfileBase.SaveAs(Server.MapPath("~/Video/" + file));
                v.Link = "Video/" + file;
            }
            
            i.InsertTrailer(v);
            return RedirectToAction("AdminPage", "Admin");
        }

        public ActionResult DeleteTrailer()
        {
            return View();
        }
        [HttpPost]
        public ActionResult DeleteTrailer(Video m)
        {
            // Trailers are matched for deletion by Title.
            if (i.DeleteTrailer(m))
            {
                return RedirectToAction("AdminPage", "Admin");
            }
            return RedirectToAction("DeleteTrailer", "Admin");
        }



    }
}
