namespace EggLottery
{
    /// <summary>
    /// GlobalPriority class, the main purpose of GlobalPriority class is to store data of GlobalPriority table
    /// 
    /// PriorityOrder   Value 
    /// PrizeID         Value
    /// </summary>
    public class GlobalPriority
    {
        public GlobalPriority()
        {
        }

        /// <summary>
        /// PriorityOrder is stored as given; nothing here enforces uniqueness or a range.
        /// </summary>
        public int PriorityOrder { get; set; }
        public int PrizeID { get; set; }
        public string PrizeName { get; set; }
        public bool Quota { get; set; }
    }
}
