/*
 * Implements IAdmin over one MovieDBEntities2 context held per instance. Most lookups load a whole
 * table with ToList and scan it in memory for the first exact match by name, headline or title.
 * Writes change the tracked entities and call SaveChanges at once. Only UpdateNews(MovieNew)
 * matches by Id, and it does so in a database query.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace movie_project.Models
{
    public class Admin : IAdmin
    {
        /// <summary>
        /// The context lives as long as this Admin; with Ninject's default transient binding, each
        /// controller gets a new one.
        /// </summary>
        private MovieDBEntities2 dbmovie = new MovieDBEntities2();

        public bool login(AdminAccount s)
        {
            // Only the first AdminAccounts row is checked. First throws InvalidOperationException
            // when the table is empty, and both comparisons are case-sensitive.
            AdminAccount a = dbmovie.AdminAccounts.First();
            if ((a.Name == s.Name) && (s.Password == a.Password))
            {
                return true;
            }
            return false;
        }

        public void Insert(MovieInfo m)
        {
            dbmovie.MovieInfoes.Add(m);
            dbmovie.SaveChanges();
        }
        /// <summary>
        /// Returns the first movie whose Name equals m exactly, or null.
        /// </summary>
        public MovieInfo Update(string m)
        {
            List<MovieInfo> list = dbmovie.MovieInfoes.ToList();
            foreach (MovieInfo i in list)
            {
                if (i.Name == m)
                {
                    return i;
                }
            }
            return null;
        }

        public bool Update(MovieInfo m)
        {
            List<MovieInfo> list = dbmovie.MovieInfoes.ToList();
            foreach (MovieInfo i in list)
            {
                // Name is both the key and an assigned field, so that assignment never changes it.
                // Every other listed column takes the posted value, so a field the form left out
                // is saved as null.
                if (i.Name == m.Name)
                {
                    i.Name = m.Name;
                    i.Genre = m.Genre;
                    i.Date_Of_Release = m.Date_Of_Release;
                    i.Cast = m.Cast;
                    i.Film_in_Theater = m.Film_in_Theater;
                    i.Description = m.Description;
                    i.Picture = m.Picture;
                    // Saving works because the entities returned by ToList are tracked by this
                    // same context.
                    dbmovie.SaveChanges();
                    return true;
                }
            }
            return false;
        }

        public bool Delete(MovieInfo m)
        {
            List<MovieInfo> list = dbmovie.MovieInfoes.ToList();
            foreach (MovieInfo i in list)
            {
                if (i.Name == m.Name)
                {
                    // Only the first matching row is removed, even when several share the name.
                    dbmovie.MovieInfoes.Remove(i);
                    dbmovie.SaveChanges();
                    return true;
                }
            }
            return false;
        }

        public void InsertNews(MovieNew m)
        {
            dbmovie.MovieNews.Add(m);
            dbmovie.SaveChanges();
        }

        public bool DeleteNews(MovieNew m)
        {
            List<MovieNew> list = dbmovie.MovieNews.ToList();
            foreach (MovieNew i in list)
            {
                if (i.Headline == m.Headline)
                {
                    dbmovie.MovieNews.Remove(i);
                    dbmovie.SaveChanges();
                    return true;
                }
            }
            return false;
        }

        public MovieNew UpdateNews(string s)
        {
            List<MovieNew> list = dbmovie.MovieNews.ToList();
            foreach (MovieNew i in list)
            {
                if (i.Headline == s)
                {
                    return i;
                }
            }
            return null;
        }
        public bool UpdateNews(MovieNew m)
        {
            // Runs as a database query; an Id that was not posted binds as 0, matches nothing and
            // gives false.
            MovieNew n = dbmovie.MovieNews.FirstOrDefault(a => a.Id == m.Id);

            if (n != null)
            {
                n.News = m.News;
                n.Pic = m.Pic;
                n.Headline = m.Headline;
                n.Date = m.Date;
                dbmovie.SaveChanges();
                return true;
            }
            return false;
        }

        public void InsertTrailer(Video v)
        {
            dbmovie.Videos.Add(v);
            dbmovie.SaveChanges();
        }
        public bool DeleteTrailer(Video v)
        {
            List<Video> list = dbmovie.Videos.ToList();
            foreach (Video i in list)
            {
                if (i.Title == v.Title)
                {
                    dbmovie.Videos.Remove(i);
                    dbmovie.SaveChanges();
                    return true;
                }
            }
            return false;
        }

    }
}
