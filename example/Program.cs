/*
 * Command-line entry point that picks one service call by the first argument, parses the other
 * arguments as its inputs, and prints the returned object as indented JSON.
 */
using System;
using Newtonsoft.Json;

namespace EVVEVAN.Sosy.Example
{
    public static class Program
    {
        // One job per command; see README.
        public static int Main(string[] args)
        {
            try
            {
                // Each case reads fixed positions of args. For example, "nodes 10 a,b twitter"
                // passes twitter as the filter and a and b as the nodes. For "posts", only the
                // exact word forward sets the last flag to true.
                object result = args[0] switch
                {
                    "event" => new ScribbleService(new ScribbleRestRepository()).GetEvent(int.Parse(args[1])),
                    "posts" => new ScribbleService(new ScribbleRestRepository()).GetPostsFromSourceAndDirection(
                        int.Parse(args[1]), int.Parse(args[2]), int.Parse(args[3]), args[4] == "forward"),
                    "comment" => new ScribbleService(new ScribbleRestRepository()).PostComment(int.Parse(args[1]), args[2], args[3], args[4]),
                    "nodes" when args.Length > 3 => new SyndicationNodeService().GetPostingsWithFilter(int.Parse(args[1]), args[3], args[2].Split(',')),
                    "nodes" => new SyndicationNodeService().GetPostings(int.Parse(args[1]), args[2].Split(',')),
                    "subject" => new SyndicationNodeService().GetPostings(args[1], int.Parse(args[2]), int.Parse(args[3]), args.Length > 4 ? args[4] : null),
                    _ => throw new ArgumentException("Unknown command: " + args[0])
                };
                Console.WriteLine(JsonConvert.SerializeObject(result, Formatting.Indented));
                return 0;
            }
            catch (Exception ex)
            {
                // A missing argument, a number that does not parse or an unknown command all end
                // here, print only the message and give exit code 1.
                Console.Error.WriteLine(ex.Message);
                return 1;
            }
        }
    }
}
