using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using EVVEVAN.Sosy.Contract;
using EVVEVAN.Sosy.Model;
using EVVEVAN.Sosy.Model.ScribbleRepository;
using EVVEVAN.Sosy.Stubs;
using EVVEVAN.WCMS.Service.ScribbleLive.RestApiService;
using Xunit;

namespace EVVEVAN.Sosy.Tests
{
    public class SosyTests
    {
        // Starts the stand-in on a free loopback port, points appSettings at it, and sends the hard-coded
        // syndication host to it through the default proxy.
        static SosyTests()
        {
            // With port 0 a free port is chosen when the server starts, so app.Urls is read only
            // after StartAsync has finished.
            var app = StandIn.Create(new[] { Path.Combine(AppContext.BaseDirectory, "data.json"), "--urls", "http://127.0.0.1:0" });
            app.StartAsync().Wait();
            var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // Clearing first drops any settings the config file already held, so the services read
            // only these four.
            config.AppSettings.Settings.Clear();
            config.AppSettings.Settings.Add("token", "test-token");
            config.AppSettings.Settings.Add("scribbleEndpoint", app.Urls.First());
            config.AppSettings.Settings.Add("scribbleUser", "test-user");
            config.AppSettings.Settings.Add("scribblePassword", "test-password");
            config.Save();
            // Without this refresh, ConfigurationManager would go on serving its cached
            // appSettings and would not see the values just saved.
            ConfigurationManager.RefreshSection("appSettings");
            WebRequest.DefaultWebProxy = new WebProxy(app.Urls.First());
        }

        static ScribbleService Scribble() => new ScribbleService(new ScribbleRestRepository());

        [Fact]
        public void GetEventMapsPostsMergesEditsAndKeepsStickiesApart()
        {
            var scribbleEvent = Scribble().GetEvent(1);

            Assert.Equal(1, scribbleEvent.EventId);
            // Posts come newest first, and post 5 is held apart in Stickies instead of Posts.
            Assert.Equal(new[] { 4, 3, 2, 1 }, scribbleEvent.Posts.Select(p => p.PostID));
            Assert.Equal(5, Assert.Single(scribbleEvent.Stickies).PostID);
            var image = scribbleEvent.Posts.Single(p => p.PostID == 2);
            Assert.Equal(ScribblePostType.Image, image.Type);
            Assert.Equal("Ola", image.Creator.Name);
            Assert.Equal("http://media.example/two.jpg", Assert.Single(image.Media).Url);
            Assert.Equal(ScribblePostType.Text, scribbleEvent.Posts.First().Type);
            // Assert.Throws needs exactly Exception here, so a subclass thrown for an unknown
            // event would fail the test.
            Assert.Throws<Exception>(() => Scribble().GetEvent(99));
        }

        [Fact]
        public void GetPostsFromSourceAndDirectionTakesThePostsNextToTheSource()
        {
            // Going forward from post 1 and going back from post 4, two posts each way, both land
            // on 3 and 2, so the source post itself is left out.
            Assert.Equal(new[] { 3, 2 }, Scribble().GetPostsFromSourceAndDirection(1, 1, 2, true).Posts.Select(p => p.PostID));
            Assert.Equal(new[] { 3, 2 }, Scribble().GetPostsFromSourceAndDirection(1, 4, 2, false).Posts.Select(p => p.PostID));
        }

        [Fact]
        public void PostCommentAddsTheReadersCommentToTheEvent()
        {
            // This comment stays on event 3 in the shared server's memory, so every later read of
            // event 3 sees it.
            Assert.True(Scribble().PostComment(3, "Reader", "Hello & welcome", "10.0.0.1").IsPosted);

            var comment = Assert.Single(Scribble().GetEvent(3).Posts);
            Assert.True(comment.IsComment);
            Assert.Equal("Reader", comment.Creator.Name);
            Assert.Equal("Hello & welcome", comment.Content);
            Assert.Equal("test-user", new ScribbleRestRepository().Authenticate().Name);
            var refused = Scribble().PostComment(2, "Reader", "Hello", "10.0.0.1");
            Assert.False(refused.IsPosted);
            Assert.Contains("(400)", refused.Message);
        }

        [Fact]
        public void NodePostingsAreTheNewestOfTheNodesAndParsers()
        {
            var service = new SyndicationNodeService();

            Assert.Equal(new[] { 5, 3 }, service.GetPostings(2, "a", "b").Select(p => p.PostingID));
            Assert.Equal(new[] { 5, 1 }, service.GetPostingsWithFilter(10, "twitter", "a", "b").Select(p => p.PostingID));
        }

        [Fact]
        public void SubjectPostingsComePageByPage()
        {
            ISyndicationNodeService service = new SyndicationNodeService();

            // Page 0 of size 3 gives the three newest postings of subject 1.
            Assert.Equal(new[] { 5, 3, 2 }, service.GetPostings("1", 3, 0).Select(p => p.PostingID));
            var lastPage = Assert.Single(service.GetPostings("1", 3, 1));
            Assert.Equal(1, lastPage.PostingID);
            Assert.Equal(4, lastPage.RowNumber);
        }

        [Fact]
        public void CommentingIsOffForAnEventThatIsNotLive()
        {
            Assert.Equal(0, Scribble().GetEvent(2).IsCommenting);
        }

        [Fact]
        public void PagingFromPostZeroTakesTheNewestAndAnUnknownPostThrows()
        {
            // With source 0 the page starts at the newest posts, 4 and 3.
            Assert.Equal(new[] { 4, 3 }, Scribble().GetPostsFromSourceAndDirection(1, 0, 2, true).Posts.Select(p => p.PostID));
            Assert.Throws<SourcePostNotFoundException>(() => Scribble().GetPostsFromSourceAndDirection(1, 99, 2, true));
        }

        [Fact]
        public void PostCommentIsNotPostedWhenTheRepositoryReportsAnError()
        {
            var result = new ScribbleService(new FailingRepository()).PostComment(1, "Reader", "Hello", "10.0.0.1");

            Assert.False(result.IsPosted);
            Assert.Equal("Event is not live", result.Message);
        }

        /// <summary>
        /// Every member but PostComment throws, so the test above fails if the service's
        /// PostComment calls anything else on the repository; the error Content is expected back as
        /// the result's message.
        /// </summary>
        class FailingRepository : IScribbleRestRepository
        {
            public ScribbleModel GetAllEntries(int eventId) => throw new NotSupportedException();
            public ScribbleEventModel GetEvent(int eventId) => throw new NotSupportedException();
            public ScribbleUser Authenticate() => throw new NotSupportedException();
            public Model.ScribbleRepository.ScribbleComment PostComment(int eventId, string userName, string comment, string ip) =>
                new Model.ScribbleRepository.ScribbleComment { EventId = eventId, IsComment = 1, Id = 1, IsError = true, Content = "Event is not live" };
        }
    }
}
