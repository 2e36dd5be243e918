/*
 * Defines a sub-mission type, whose Coeficient is a double multiplier, and lists the sub-missions
 * of that type.
 */
namespace Salary
{
    using System.Collections.Generic;
    
    public partial class tSubMissionTypes
    {
        public tSubMissionTypes()
        {
            this.tSubMissions = new HashSet<tSubMissions>();
        }
    
        public int Id { get; set; }
        public string Explain { get; set; }
        public double Coeficient { get; set; }
    
        public virtual ICollection<tSubMissions> tSubMissions { get; set; }
    }
}
