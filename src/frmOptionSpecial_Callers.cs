namespace EggLottery
{
	public partial class frmOptionSpecial
	{
        private static string LookUpString(int id)
        {
            return (string)ResourceHost.StringTable.GetString(id);
        }
	}
}
