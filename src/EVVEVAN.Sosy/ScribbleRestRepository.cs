/*
 * Talks to the remote live-blog REST service by building GET URLs from the "token" and
 * "scribbleEndpoint" app settings and deserializing each JSON reply through GetData. Constructing
 * an instance logs in with the configured user and stores the returned Auth key in a static field.
 * Reading entries costs two requests, GetEvent then the last page. Posting a comment first creates
 * a guest user for the caller's name and IP, then sends the comment with that guest's key.
 */
using System;
using System.Configuration;
using System.IO;
using System.Net;
using EVVEVAN.Sosy.Contract;
using EVVEVAN.Sosy.Model.ScribbleRepository;
using Newtonsoft.Json;

namespace EVVEVAN.Sosy
{
    public class ScribbleRestRepository : IScribbleRestRepository
    {
        /// <summary>
        /// Static, so it is shared by every instance; each new instance overwrites it with a
        /// freshly obtained key.
        /// </summary>
        private static string _authKey="";
        /// <summary>
        /// Does a network login at construction; if that request fails, GetData's wrapped exception
        /// escapes the constructor.
        /// </summary>
        public ScribbleRestRepository()
        {
            var user = Authenticate();
            _authKey = user.Auth;
        }

        public ScribbleModel GetAllEntries(int eventId)
        {
            var token = ConfigurationManager.AppSettings["token"];
            var scribbleEndpoint = ConfigurationManager.AppSettings["scribbleEndpoint"];
            // Runs before the page request, so a failure fetching the event stops the call before
            // any entries are read.
            var scribbleEvent = GetEvent(eventId);
            //Get all the latest entries + some for good measure (int.MaxValue is not supported, some more supported than the +5)
            var recordsToReturn = scribbleEvent.NumPosts + scribbleEvent.NumComments + 5;
            // Fetches only the last page of entries; the event model from GetEvent supplies the
            // counts above but not the entries.
            var url = scribbleEndpoint + @"/event/" + eventId + "/page/last/?format=json&token=" + token;
            return GetData<ScribbleModel>(url);
        }

        public ScribbleEventModel GetEvent(int eventId)
        {
            var token = ConfigurationManager.AppSettings["token"];
            var scribbleEndpoint = ConfigurationManager.AppSettings["scribbleEndpoint"];
            var url = scribbleEndpoint + @"/event/" + eventId + "?format=json&token=" + token;
            return GetData<ScribbleEventModel>(url);
        }

        public ScribbleComment PostComment(int eventId, string userName, string comment, string ip)
        {
            // Runs before the try block, so a failure creating the guest reaches the caller as an
            // exception instead of becoming an IsError result.
            var guestAuthKey = CreateGuest(ip, userName);
            var token = ConfigurationManager.AppSettings["token"];
            var scribbleEndpoint = ConfigurationManager.AppSettings["scribbleEndpoint"];
            var url = scribbleEndpoint + @"/event/" + eventId + "/?format=json&token=" + token + "&Content=" + Uri.EscapeDataString(comment ?? "") + "&User=" + Uri.EscapeDataString(userName ?? "") + "&Auth=" + guestAuthKey;
            try
            {
                // The reply is deserialized but ignored; success means only that the request did
                // not throw.
                GetData<ScribbleCommentv2>(url, guestAuthKey);
                // These values pass ScribbleService.PostComment's check: EventId matches,
                // IsComment is 1 and Id (202) is positive.
                return new ScribbleComment
                    {
                        EventId = eventId,
                        IsComment = 1,
                        Id = 202
                    };
            }
            catch (Exception ex)
            {
                // ex.Message already starts with GetData's "ScribbleLive request failed:" text,
                // and ScribbleService forwards this Content as its Message.
                return new ScribbleComment { IsError = true, Content = "Error when trying to post. Is the Event live? ErrorMsg: " + ex.Message };
            }
        }

        public ScribbleUser Authenticate()
        {
            //We're only using the auth key to authenticate additional posts
            //This property is never used other places.
            var token = ConfigurationManager.AppSettings["token"];
            var scribbleEndpoint = ConfigurationManager.AppSettings["scribbleEndpoint"];
            // Missing user or password settings become empty strings through ??, and both values
            // are URL-escaped before going into the query string.
            var url = scribbleEndpoint + @"/user/?format=json&token="+ token +"&User=" + Uri.EscapeDataString(ConfigurationManager.AppSettings["scribbleUser"] ?? "") + "&Password=" + Uri.EscapeDataString(ConfigurationManager.AppSettings["scribblePassword"] ?? "");
            // Passing true makes GetData also attach the same user and password as
            // NetworkCredential on the request.
            return GetData<ScribbleUser>(url, "", true);
        }

        private string CreateGuest(string ipAddress, string userName)
        {
            var token = ConfigurationManager.AppSettings["token"];
            var scribbleEndpoint = ConfigurationManager.AppSettings["scribbleEndpoint"];
            // The new user's Auth key is all the caller keeps.
            var url = scribbleEndpoint + @"/user/create/?format=json&token=" + token + "&Name=" + Uri.EscapeDataString(userName ?? "") + "&IP=" + ipAddress;
            var data = GetData<ScribbleUser>(url);
            return data.Auth;
        }

        /// <summary>
        /// Sends a GET, the HttpWebRequest default, and streams the JSON body straight into
        /// Json.NET deserialization of T. Any failure is rethrown as a plain Exception that keeps
        /// the original as InnerException. This includes HTTP error statuses, which GetResponse
        /// raises as WebException.
        /// </summary>
        private T GetData<T>(string webRequestString, string authkey="", bool requireCredentials=false)
        {
            try
            {
                var serializer = new JsonSerializer();
                var authString = string.IsNullOrWhiteSpace(_authKey) && string.IsNullOrWhiteSpace(authkey) ? "" : "&Auth=" + authkey;
                var webRequest = (HttpWebRequest)WebRequest.Create(webRequestString);
                webRequest.UserAgent = "EVVEVAN-ScribbleLive-Service";
                if (requireCredentials)
                {
                    webRequest.Credentials = new NetworkCredential(ConfigurationManager.AppSettings["scribbleUser"], ConfigurationManager.AppSettings["scribblePassword"]);
                }
                using (var webResponse = webRequest.GetResponse())
                using (var responseStream = webResponse.GetResponseStream())
                {
                    // Guards the null stream case so it surfaces as an exception instead of
                    // failing inside StreamReader.
                    if (responseStream == null) throw new Exception("Repsonsetream is null");
                    using (var sr = new StreamReader(responseStream))
                    using (var jsonReader = new JsonTextReader(sr))
                        return serializer.Deserialize<T>(jsonReader);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("ScribbleLive request failed: " + ex.Message, ex);
            }
        }
    }
}
