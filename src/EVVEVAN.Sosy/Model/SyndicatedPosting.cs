/*
 * One posting from the syndication service, filled by Json.NET from a JSON array. Properties are
 * matched to JSON keys by name, which Json.NET does without regard to case by default, so renaming
 * a property changes what gets filled.
 */
using System;

namespace EVVEVAN.Sosy.Model
{
    public class SyndicatedPosting
    {
        public int RowNumber { get; set; }
        public int PostingID { get; set; }
        public int SubjectID { get; set; }
        public string NodeIdentifier { get; set; }
        public string SubjectName { get; set; }
        public string MessageBody { get; set; }
        public string Resource { get; set; }
        public string ResourceName { get; set; }
        public string ResourceType { get; set; }
        public string ParserName { get; set; }
        public int CommentCount { get; set; }
        public string ForeignPostingID { get; set; }
        public string FeedUrl { get; set; }
        public string AuthorName { get; set; }
        public string AuthorID { get; set; }
        public DateTime DatePostedUtc { get; set; }
    }
}
