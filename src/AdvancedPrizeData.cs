using System;

namespace EggLottery
{
    /// <summary>
    /// Plain data holder with no validation; nothing here keeps StatusText in step with Finished,
    /// so callers must update both together.
    /// </summary>
    public class AdvancedPrizeData
    {
        /// <summary>
        /// 高级奖设置ID自增长
        /// </summary>
        public int AdvPrizeID { get; set; }
        /// <summary>
        /// 指代彩球ID
        /// </summary>       
        public int PrizeID { get; set; }
        /// <summary>
        /// 奖品名
        /// </summary>
        public string PrizeName { get; set; }

        /// <summary>
        /// 出奖时间节点
        /// </summary>
        public DateTime PresentTime { get; set; }
       /// <summary>
        /// 是否已经发奖
        /// </summary>
        public bool Finished { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        public string StatusText { get; set; }
    }
}
