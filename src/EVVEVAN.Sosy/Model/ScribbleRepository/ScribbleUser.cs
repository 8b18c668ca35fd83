/*
 * User record returned by login and by guest creation; its Auth key is the part the repository
 * uses.
 */
namespace EVVEVAN.Sosy.Model.ScribbleRepository
{
    public class ScribbleUser
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Avatar { get; set; }
        public string Auth { get; set; }
    }
}
