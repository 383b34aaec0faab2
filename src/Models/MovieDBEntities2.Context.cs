/*
 * Entity Framework context over the five tables, using the connection string named
 * MovieDBEntities2 from configuration. OnModelCreating throws, so the model must come from the
 * database-first mapping that connection string names, not from code conventions.
 */
namespace movie_project.Models
{
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    
    public class MovieDBEntities2 : DbContext
    {
        public MovieDBEntities2()
            : base("name=MovieDBEntities2")
        {
        }
    
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            throw new UnintentionalCodeFirstException();
        }
    
        public DbSet<AdminAccount> AdminAccounts { get; set; }
        public DbSet<MovieInfo> MovieInfoes { get; set; }
        public DbSet<MovieNew> MovieNews { get; set; }
        public DbSet<UserAccount> UserAccounts { get; set; }
        public DbSet<Video> Videos { get; set; }
    }
}
