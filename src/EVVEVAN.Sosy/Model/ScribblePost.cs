/*
 * Describes one post of an event with its author and attached media; each post carries its own
 * sticky, comment and edit flags as bools, along with creation and last-modified times.
 */
using System;
using System.Collections.Generic;

namespace EVVEVAN.Sosy.Model
{
    public class ScribblePost
    {
        public int PostID { get; set; }
        public string Content { get; set; }
        public Creator Creator { get; set; }
        /// <summary>
        /// Typed as ScribblePostType here, while the repository Post keeps Type as a plain string.
        /// </summary>
        public ScribblePostType Type { get; set; }
        public DateTime Created { get; set; }
        public DateTime LastModified { get; set; }
        public bool IsSticky { get; set; }
        public bool IsComment { get; set; }
        public bool IsEdit { get; set; }
        /// <summary>
        /// Has no initializer, so Media is null until a list is assigned.
        /// </summary>
        public List<Medium> Media { get; set; }
    }

    public class Creator
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Avatar { get; set; }
    }

    public class Medium
    {
        public string Type { get; set; }
        public string Url { get; set; }
    }
}
