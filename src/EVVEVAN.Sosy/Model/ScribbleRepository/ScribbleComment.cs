/*
 * Mirrors one comment or post record in repository form, with its status flags held as integers
 * and an IsError marker set beside the record fields.
 */
using System;

namespace EVVEVAN.Sosy.Model.ScribbleRepository
{
    public class ScribbleComment
    {
        public int Id { get; set; }
        public string Content { get; set; }
        /// <summary>
        /// Resolves to the Creator declared in the ScribbleRepository namespace, not the one in
        /// EVVEVAN.Sosy.Model.
        /// </summary>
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

        public bool IsError { get; set; }
    }
}
