/*
 * Pairs a message string with a numeric code.
 */
namespace EVVEVAN.Sosy.Model.ScribbleRepository
{
    public class ScribbleCommentv2
    {
        public string Message { get; set; }
        public int Code { get; set; }
    }
}
