/*
 * One movie record. Release date and theater flag are kept as text, and Picture holds a relative
 * path such as Files/old.png.
 */
namespace movie_project.Models
{
    public class MovieInfo
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Genre { get; set; }
        public string Date_Of_Release { get; set; }
        public string Cast { get; set; }
        public string Film_in_Theater { get; set; }
        public string Description { get; set; }
        public string Picture { get; set; }
    }
}
