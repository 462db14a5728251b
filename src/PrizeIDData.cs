/*
 * Holds one prize record as an integer ID, a separate text ID and a name, each freely set with no
 * checks.
 */
namespace EggLottery
{
    public class PrizeIDData
    {
        private int prizeID;
        public int PrizeID
        {
            get { return prizeID; }
            set { prizeID = value; }
        }
        /// <summary>
        /// Starts null and is not derived from prizeID, so changing one never updates the other.
        /// </summary>
        private string prizeIDText;
        public string PrizeIDText
        {
            get { return prizeIDText; }
            set { prizeIDText = value; }
        }
        private string prizeName;
        public string PrizeName
        {
            get { return prizeName; }
            set { prizeName = value; }
        }
    }
}
