/*
 * Turns a live event's raw entries into a ScribbleEvent that keeps sticky posts and ordinary posts
 * in separate lists, each sorted newest first. Edits are added to the post list before mapping.
 * GetPostsFromSourceAndDirection pages through those ordinary posts relative to a given post.
 * Comments are delegated to the repository and reduced to a posted or not-posted result.
 */
using System;
using System.Linq;
using AutoMapper;
using EVVEVAN.Sosy.Contract;
using EVVEVAN.Sosy.Model;
using EVVEVAN.Sosy.Model.ScribbleRepository;
using EVVEVAN.WCMS.Service.ScribbleLive.RestApiService;

namespace EVVEVAN.Sosy
{
    public class ScribbleService : IScribbleService
    {
        public IScribbleRestRepository ScribbleRestRepository { get; private set; }

        /// <summary>
        /// Runs once before the class is first used and fills AutoMapper's process-wide static
        /// configuration, which every Mapper.Map call in this class depends on.
        /// </summary>
        static ScribbleService()
        {
            Mapper.Initialize(cfg =>
            {
                cfg.CreateMap<Post, Post>();
                cfg.CreateMap<ScribbleModel, ScribbleEvent>()
                    .ForMember(d => d.EventId, o => o.MapFrom(s => s.Id));
                // Integer flags become booleans, so IsStuck 1 gives IsSticky true and 0 gives
                // false.
                cfg.CreateMap<Post, ScribblePost>()
                    .ForMember(d => d.PostID, o => o.MapFrom(s => s.Id))
                    .ForMember(d => d.IsSticky, o => o.MapFrom(s => s.IsStuck != 0))
                    .ForMember(d => d.IsComment, o => o.MapFrom(s => s.IsComment != 0));
                cfg.CreateMap<Model.ScribbleRepository.Creator, Model.Creator>();
                cfg.CreateMap<Model.ScribbleRepository.Medium, Model.Medium>();
            });
        }

        public ScribbleService(IScribbleRestRepository scribbleRestRepository)
        {
            // Null is rejected here because every method dereferences the repository without
            // further checks.
            if (scribbleRestRepository == null) throw new Exception("scribbleRestRepository must have a value");
            this.ScribbleRestRepository = scribbleRestRepository;
        }

        public ScribbleEvent GetEvent(int eventId)
        {
            var scribblePosts = ScribbleRestRepository.GetAllEntries(eventId);
            // Each edit is mapped into a Post and appended, so edits take part in sorting,
            // stickiness and paging like ordinary posts.
            if (scribblePosts.Edits != null)
            {
                foreach (var post in scribblePosts.Edits)
                {
                    scribblePosts.Posts.Add(Mapper.Map<Post>(post));
                }
            }
            var aggregate = Mapper.Map<ScribbleEvent>(scribblePosts);
            // Checking IsLive after mapping keeps the override from being undone by the mapper.
            if (aggregate.IsLive == 0) aggregate.IsCommenting = 0; //If the event is not live then turn off external comments even though the settings in scribble has them active
            aggregate.Stickies = aggregate.Posts.Where(x => x.IsSticky).OrderByDescending(post => post.Created).ToList();
            // After this line Posts holds only non-sticky posts, which is the list the paging
            // method searches.
            aggregate.Posts = aggregate.Posts.Where(x => !x.IsSticky).OrderByDescending(post => post.Created).ToList();
            return aggregate;
        }

        public ScribbleEvent GetPostsFromSourceAndDirection(int eventId, int sourcePostId, int limit, bool directionIsForward)
        {
            var aggregate = GetEvent(eventId);
            if (aggregate == null) throw new Exception("No event found. Parameter: eventId=" + eventId);
            if (sourcePostId == 0)
            {
                // sourcePostId 0 means start from the newest posts. Take returns every post when
                // limit exceeds the count and none when limit is zero or negative.
                aggregate.Posts = aggregate.Posts.Take(limit);
            }
            else
            {
                // Only non-sticky posts are searched, so a sticky post's id gives
                // SourcePostNotFoundException. Duplicate PostIDs make SingleOrDefault throw
                // InvalidOperationException.
                var sourcePost = aggregate.Posts.SingleOrDefault(p => p.PostID == sourcePostId);
                if (sourcePost == null) throw new SourcePostNotFoundException(sourcePostId, eventId);
                //Next
                if (directionIsForward)
                {
                    // Example with posts created at 5,4,3,2,1 (newest first), source at 2 and
                    // limit 2. The newer posts are 5,4,3, which reverse to 3,4,5. Taking two gives
                    // 3,4, and the final reverse returns 4,3: the posts closest after the source,
                    // newest first.
                    var allPosts = aggregate.Posts.Where(p => p.Created > sourcePost.Created).ToList();
                    allPosts.Reverse();
                    aggregate.Posts = allPosts.Take(limit).Reverse();
                }
                //Previous
                else
                {
                    // The list is already newest first, so Take gives the posts just before the
                    // source. With source 4 and limit 2, the result is 3,2.
                    aggregate.Posts = aggregate.Posts.Where(p => p.Created < sourcePost.Created).Take(limit).ToList();
                }
            }

            return aggregate;
        }

        public Model.ScribbleComment PostComment(int eventId, string userName, string comment, string ip)
        {
            var commentResult = ScribbleRestRepository.PostComment(eventId, userName, comment, ip);
            // A post counts as a success only if all four conditions hold; anything else returns
            // the repository's Content as Message.
            if (commentResult.EventId == eventId && commentResult.IsComment == 1 && commentResult.Id > 0 && !commentResult.IsError)
            {
                return new Model.ScribbleComment { IsPosted = true };
            }
            return new Model.ScribbleComment { IsPosted = false, Message = commentResult.Content };
        }
    }
}
