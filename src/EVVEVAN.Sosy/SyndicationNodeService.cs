/*
 * Downloads syndicated postings as UTF-8 JSON and deserializes them into SyndicatedPosting arrays.
 * Node-based queries fill a format template, which defaults to a built-in one and can be passed
 * in. Subject queries use a fixed URL of their own. A new WebClient is opened and disposed for
 * each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using EVVEVAN.Sosy.Contract;
using EVVEVAN.Sosy.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace EVVEVAN.Sosy
{
    public class SyndicationNodeService : ISyndicationNodeService
    {
        private readonly String _baseUrl;

        /// <summary>
        /// Template placeholders: {0} is the limit, {1} is the comma-joined node list and {2} is
        /// the parsers filter.
        /// </summary>
        public SyndicationNodeService() : this(@"http://syndication.example/tjenester/socialsyndication.web/node/json?node={1}&pageSize={0}&parsers={2}") { }

        public SyndicationNodeService(string baseUrl)
        {
            _baseUrl = baseUrl;
        }

        public IEnumerable<SyndicatedPosting> GetPostings(int limit, params String[] nodes)
        {
            // A null parsers value reaches String.Format, which renders it as empty, so the URL
            // ends with "parsers=".
            return GetPostingsWithFilter(limit, null, nodes);
        }

        public IEnumerable<SyndicatedPosting> GetPostingsWithFilter(int limit, string parsers, params String[] nodes)
        {
            JsonSerializer serializer = new JsonSerializer();
            serializer.Converters.Add(new IsoDateTimeConverter());

            using (var client = new WebClient())
            {
                client.Encoding = Encoding.UTF8;
                // Example: limit 10, nodes "a" and "b", parsers "x" fill the default template as
                // node=a,b&pageSize=10&parsers=x.
                var url = String.Format(_baseUrl, limit, String.Join(",", nodes), parsers);
                // DownloadString throws WebException on network or HTTP errors, and nothing here
                // catches it.
                var json = client.DownloadString(url);
                var syndicatedPostings = JsonConvert.DeserializeObject<SyndicatedPosting[]>(json);
                return syndicatedPostings;
            }
        }

        public IEnumerable<SyndicatedPosting> GetPostings(string subjectId, int pageSize, int page, string parsers)
        {
            JsonSerializer serializer = new JsonSerializer();
            serializer.Converters.Add(new IsoDateTimeConverter());

            using (var client = new WebClient())
            {
                client.Encoding = Encoding.UTF8;
                // This URL ignores _baseUrl, so the string constructor does not change subject
                // queries; page becomes pageIndex.
                var url = string.Format("http://syndication.example/tjenester/socialsyndication.web/subject/json?subjectId={0}&pageSize={1}&pageIndex={2}&parsers={3}", subjectId, pageSize, page, parsers);
                var json = client.DownloadString(url);
                var syndicatedPostings = JsonConvert.DeserializeObject<SyndicatedPosting[]>(json);
                return syndicatedPostings;
            }
        }

    }
}
