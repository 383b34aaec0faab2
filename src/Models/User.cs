/*
 * Implements IUser over a MovieDBEntities2 context held per instance. A password is stored as
 * Base64 of a 16-byte random salt followed by a 20-byte PBKDF2 key. Register builds that form, and
 * Login rebuilds it by passing the stored value's decoded bytes as the salt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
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
                // Decoding the stored value gives 36 bytes, and Hash keeps the first 16 as the
                // salt. Convert.FromBase64String throws FormatException if any stored password is
                // not valid Base64.
                if (l.Name == u.Name && l.Password == Hash(u.Password, Convert.FromBase64String(l.Password)))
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
                byte[] salt = new byte[16];
                // A fresh random salt makes equal passwords store as different strings.
                RandomNumberGenerator.Create().GetBytes(salt);
                u.Password = Hash(u.Password, salt);
                dbmovie.UserAccounts.Add(u);
                dbmovie.SaveChanges();
                return true;
            }
            return false;
        }
       
        // The salt's 16 bytes and the password's PBKDF2 key, as stored in UserAccount.Password.
        static string Hash(string password, byte[] salt)
        {
            // Trimming to 16 bytes lets Login pass the whole decoded stored value, because the
            // salt is its first 16 bytes.
            salt = salt.Take(16).ToArray();
            // Rfc2898DeriveBytes with this constructor is PBKDF2 with HMAC-SHA1 and 10000
            // iterations. 16 salt bytes plus 20 key bytes make 36, which encode to 48 Base64
            // characters.
            return Convert.ToBase64String(salt.Concat(new Rfc2898DeriveBytes(password, salt, 10000).GetBytes(20)).ToArray());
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
            // The Equals call is translated to SQL, so whether case matters depends on the
            // database collation.
            int num = dbmovie.UserAccounts.Where(x => x.Name.Equals(uname)).Count();
            if (num > 0)
            {
                return true;
            }
            return false;
        }
    }
}
