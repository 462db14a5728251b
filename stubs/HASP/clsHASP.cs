// Stand-in for the HASP dongle, written from this program's calls: no dongle is attached, so every
// check reads nothing and the dongle licences never validate.
namespace EggLottery
{
    public class clsHASP
    {
        // Whether a dongle is attached.
        public bool KeyExist()
        {
            return false;
        }

        // The byte stored at an address of the dongle's memory; 0 without a dongle.
        public int HASPCheckLicense(int address)
        {
            return 0;
        }

        // A field of the dongle's real-time clock; 0 without a dongle.
        public int GetRealTime(int field)
        {
            return 0;
        }
    }
}
