/*
 * Lists what the home controller needs: user sign-in and registration, movie lookup by name, the
 * three home-page lists and a check for an existing username.
 */
using System.Collections.Generic;

namespace movie_project.Models
{
    public interface IUser
    {

         bool Login(UserAccount u);
         bool Register(UserAccount u,string s);
         MovieInfo search(string s);
         List<MovieNew> getNewsList();
         List<MovieInfo> getInfoList();
         List<Video> getVideosList();
         bool checkUserName(string uname);
    }
}
