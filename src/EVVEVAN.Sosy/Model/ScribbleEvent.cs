/*
 * Groups an event's title, id, creation time and status numbers with its posts and its stickies,
 * kept as two separate sequences of ScribblePost.
 */
using System;
using System.Collections.Generic;


namespace EVVEVAN.Sosy.Model
{
    public class ScribbleEvent
    {
        public string Title { get; set; }
        public DateTime Created { get; set; }
        public int EventId { get; set; }
        /// <summary>
        /// IsLive and IsCommenting are integers, unlike ScribblePost's bool flags, and read 0 when
        /// never set.
        /// </summary>
        public int IsLive { get; set; }
        public int IsCommenting { get; set; }
        public IEnumerable<ScribblePost> Posts { get; set; }
        public IEnumerable<ScribblePost> Stickies { get; set; }
    }
}
