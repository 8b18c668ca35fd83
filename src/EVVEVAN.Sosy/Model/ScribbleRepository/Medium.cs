/*
 * Type and URL of one media attachment; AutoMapper copies it onto Model.Medium.
 */
namespace EVVEVAN.Sosy.Model.ScribbleRepository
{
    public class Medium
    {
        public string Type { get; set; }
        public string Url { get; set; }
    }
}
