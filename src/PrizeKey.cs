using System.Linq;

namespace EggLottery
{
    /// <summary>
    /// PrizeKey class, the main purpose of PrizeKey class is to store data of PrizeKey table
    /// 
    ///     PrizeID           Value
    ///     PrizeName        Value
    ///     Quota           Value
    ///     PrizeKeyText  Value (The standard text will be used to display result on the system)
    ///     (Only ones from above that will be used)
    /// </summary>
    public class PrizeKey
    {
        /// <summary>
        /// The empty constructor lets object initializers fill the properties.
        /// </summary>
        public PrizeKey()
        {
        }

        public int PrizeID { get; set; }
        public string PrizeName { get; set; }
        public bool Quota { get; set; }
        public int PrizeKeyIndex { get; set; }
        public string PrizeKeyText { get; set; }
        /// <summary>
        /// PrizePriority is a string here, unlike the int PriorityOrder elsewhere, so it needs
        /// parsing before numeric comparison.
        /// </summary>
        public string PrizePriority { get; set; }
    }
}
