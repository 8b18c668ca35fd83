/*
 * Thrown by ScribbleService when the post to page from is not among the event's non-sticky posts.
 */
using System;

namespace EVVEVAN.WCMS.Service.ScribbleLive.RestApiService
{
    public class SourcePostNotFoundException : Exception
    {
        public SourcePostNotFoundException(int sourcePostId, int eventId)
            : base("Source post not found. Source Post ID: " + sourcePostId + " - event id: " + eventId)
        {}
    }
}
