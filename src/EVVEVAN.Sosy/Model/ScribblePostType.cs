/*
 * Kinds of post content, with explicit integer values 0 to 5 that do not change if members are
 * reordered.
 */
namespace EVVEVAN.Sosy.Model
{
    public enum ScribblePostType
    {
        Text = 0,
        Image = 1,
        Poll = 2,
        Embed = 3,
        Html = 4,
        Video = 5
    }
}
