/*
 * A user entity whose validation rules sit on a metadata class. MetadataType lets MVC validation
 * read the attributes on UserAccountMetaData's matching properties as though they were on
 * UserAccount.
 */
namespace movie_project.Models
{
    using System.ComponentModel.DataAnnotations;
    
    [MetadataType(typeof(UserAccountMetaData))]
    public class UserAccount
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Password { get; set; }
    }

    public class UserAccountMetaData
    {
        public int Id { get; set; }

        [Required]
        [System.ComponentModel.DisplayName("First Name :")]
        [StringLength(50, MinimumLength = 3, ErrorMessage = "Name must be between 3 and 50 characters!")]
        public string Name { get; set; }

        /// <summary>
        /// Accepts a posted password of 5 to 50 characters.
        /// </summary>
        [System.ComponentModel.DisplayName("Password :")]
        [Required]
        [StringLength(50, MinimumLength = 5, ErrorMessage = "Password must be between 5 and 10 characters!")]
        public string Password { get; set; }
    }
}
