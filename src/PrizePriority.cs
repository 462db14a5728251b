namespace EggLottery
{
    /// <summary>
    /// PrizePriority class, the main purpose of PrizePriority class is to store data of PrizePriority table
    /// 
    ///     PriorityOrder     Value
    ///     PrizeID           Value
    ///     Prizename         Value
    ///     Quota             Value
    /// </summary>
    public class PrizePriority
    {
        public PrizePriority()
        {
        }

        /// <summary>
        /// These fields match GlobalPriority, but the types are distinct, so values need copying
        /// between them.
        /// </summary>
        public int PriorityOrder { get; set; }
        public int PrizeID { get; set; }
        public string PrizeName { get; set; }
        public bool Quota { get; set; }
    }
}
