using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace movie_project.Models
{
    public class User :IUser
    {
        MovieDBEntities2 dbmovie = new MovieDBEntities2();
        public bool Login(UserAccount u)
        {
            List<UserAccount> list = dbmovie.UserAccounts.ToList();
            foreach (UserAccount l in list)
            {
                if (l.Name == u.Name && l.Password == u.Password)
                {
                    return true;
                }
            }
            return false;
        }

        public bool Register(UserAccount u,string s)
        {
            if (u.Password == s)
            {
                dbmovie.UserAccounts.Add(u);
                dbmovie.SaveChanges();
                return true;
            }
            return false;
        }
       
        public MovieInfo search(string s)
        {
            List<MovieInfo> list = dbmovie.MovieInfoes.ToList();
            foreach (MovieInfo i in list)
            {
                if (i.Name == s)
                {
                    return i;
                }
            }
            return null;
        }
        public List<MovieNew> getNewsList()
        {
            return dbmovie.MovieNews.ToList();
             
        }
        public List<MovieInfo> getInfoList()
        {
            return dbmovie.MovieInfoes.ToList();

        }

        public List<Video> getVideosList()
        {
            return dbmovie.Videos.ToList();
        }





        public bool checkUserName(string uname)
        {
            int num = dbmovie.UserAccounts.Where(x => x.Name.Equals(uname)).Count();
            if (num > 0)
            {
                return true;
            }
            return false;
        }
    }
}
