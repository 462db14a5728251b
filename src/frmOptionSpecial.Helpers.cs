namespace EggLottery
{
	public partial class frmOptionSpecial
	{
        // The key names the key column offers, index by index as App.DoParseSpecialKey gives them.
        internal static System.Collections.Generic.List<string> PrizeKeyTexts
        {
            get { return System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(PrizeKeyStringIds, LookUpString)); }
        }

        private static string LookUpString(int id)
        {
            return ResourceHost.StringTable.GetString(id);
        }
	}
}
