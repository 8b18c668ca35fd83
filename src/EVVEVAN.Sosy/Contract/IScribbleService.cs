/*
 * Declares event reading, post paging and commenting, which ScribbleService builds on
 * IScribbleRestRepository and returns as Model types.
 */
using EVVEVAN.Sosy.Model;

namespace EVVEVAN.Sosy.Contract
{
    public interface IScribbleService
    {
        ScribbleEvent GetEvent(int eventId);
        ScribbleEvent GetPostsFromSourceAndDirection(int eventId, int sourcePostId, int limit, bool directionIsForward);
        ScribbleComment PostComment(int eventId, string userName, string comment, string ip);
    }
}
