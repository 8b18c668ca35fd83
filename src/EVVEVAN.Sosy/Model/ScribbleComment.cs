/*
 * Holds a comment's message text and whether it has been posted.
 */
namespace EVVEVAN.Sosy.Model
{
    public class ScribbleComment
    {
        public bool IsPosted { get; set; }
        public string Message { get; set; }
    }
}
