/*
 * Describes a full event in repository form together with its posts, edits and deletes, each kept
 * as a list of Post. Creator here has the same members as EVVEVAN.Sosy.Model.Creator but is a
 * distinct type, so moving an author between the two means copying each member.
 */
using System;
using System.Collections.Generic;

namespace EVVEVAN.Sosy.Model.ScribbleRepository
{
    public class ScribbleModel
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public int IsLive { get; set; }
        public int IsDeleted { get; set; }
        public int IsCommenting { get; set; }
        public int IsModerated { get; set; }
        /// <summary>
        /// Posts, Edits and Deletes all hold Post, so the list an entry sits in, not its type,
        /// tells which set it belongs to; each list stays null until assigned.
        /// </summary>
        public List<Post> Posts { get; set; }
        public List<Post> Edits { get; set; }
        public List<Post> Deletes { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public int Pages { get; set; }
        public int NumPosts { get; set; }
        public int NumComments { get; set; }
        public string Language { get; set; }
        public Location Location { get; set; }
        public DateTime Created { get; set; }
        public DateTime LastModified { get; set; }
        public Meta Meta { get; set; }

    }

    public class Post
    {
        public int Id { get; set; }
        public string Content { get; set; }
        public Creator Creator { get; set; }
        public string Type { get; set; }
        public DateTime Created { get; set; }
        public DateTime LastModified { get; set; }
        /// <summary>
        /// IsComment, IsStuck, IsDeleted and IsApproved are integers; mapping them to
        /// ScribblePost's bool flags needs an explicit comparison, since C# has no implicit
        /// int-to-bool conversion.
        /// </summary>
        public int IsComment { get; set; }
        public int IsStuck { get; set; }
        public int IsDeleted { get; set; }
        public int IsApproved { get; set; }
        public string Source { get; set; }
        public int EventId { get; set; }
        public List<Medium> Media { get; set; }
    }

    public class Creator
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Avatar { get; set; }
    }

    /// <summary>
    /// Has the same members as Post but is a separate class, so an Edit cannot be used where a Post
    /// is expected without copying its members.
    /// </summary>
    public class Edit
    {
        public int Id { get; set; }
        public string Content { get; set; }
        public Creator Creator { get; set; }
        public string Type { get; set; }
        public DateTime Created { get; set; }
        public DateTime LastModified { get; set; }
        public int IsComment { get; set; }
        public int IsStuck { get; set; }
        public int IsDeleted { get; set; }
        public int IsApproved { get; set; }
        public string Source { get; set; }
        public int EventId { get; set; }
        public List<Medium> Media { get; set; }
    }
}
