/*
 * Lists what the admin controller needs: a credential check, and adding, finding, changing and
 * removing movies, news items and trailers. Each bool reports whether a matching record was found.
 */
namespace movie_project.Models
{
    public interface IAdmin
    {
         bool login(AdminAccount a);
         void Insert(MovieInfo m);
         MovieInfo Update(string m);
         bool Update(MovieInfo m);
         bool Delete(MovieInfo m);
         void InsertNews(MovieNew m);
         bool DeleteNews(MovieNew m);
         MovieNew UpdateNews(string m);
         bool UpdateNews(MovieNew m);
         void InsertTrailer(Video v);
         bool DeleteTrailer(Video v);
    }
}
