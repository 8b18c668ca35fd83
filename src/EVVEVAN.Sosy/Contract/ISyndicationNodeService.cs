/*
 * Declares how syndicated postings are fetched. One form uses node identifiers with a size limit
 * and an optional parser filter, and the other uses a subject id with page size and page index.
 */
using System.Collections.Generic;
using EVVEVAN.Sosy.Model;

namespace EVVEVAN.Sosy.Contract
{
    public interface ISyndicationNodeService
    {
        IEnumerable<SyndicatedPosting> GetPostings(int limit, params string[] nodes);
        IEnumerable<SyndicatedPosting> GetPostingsWithFilter(int limit, string parsers, params string[] nodes);
        IEnumerable<SyndicatedPosting> GetPostings(string subjectId, int pageSize, int page, string parsers = null);
    }
}
