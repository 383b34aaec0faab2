/*
 * One trailer: a title and a link path such as Video/t.mp4.
 */
namespace movie_project.Models
{
    public class Video
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Link { get; set; }
    }
}
