/*
 * Describes an event in repository form: status flags as integers, a start and end time, page and
 * count totals, a language, a map position and a meta block.
 */
using System;

namespace EVVEVAN.Sosy.Model.ScribbleRepository
{
    public class ScribbleEventModel
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public int IsLive { get; set; }
        public int IsDeleted { get; set; }
        public int IsCommenting { get; set; }
        public int IsModerated { get; set; }
        /// <summary>
        /// DateTime is a value type, so an unset Start or End reads as DateTime.MinValue rather
        /// than null.
        /// </summary>
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public int Pages { get; set; }
        public int NumPosts { get; set; }
        public int NumComments { get; set; }
        public string Language { get; set; }
        public Location Location { get; set; }
        public DateTime Created { get; set; }
        public DateTime LastModified { get; set; }
        public Meta Meta { get; set; }

    }

    /// <summary>
    /// A position given as two double coordinates, Lat and Long.
    /// </summary>
    public class Location
    {
        public double Lat { get; set; }
        public double Long { get; set; }
    }

    /// <summary>
    /// Declares no members, so a Meta instance carries no data.
    /// </summary>
    public class Meta
    {

    }
}
