namespace EggLottery
{
    public enum License_Type
    {
        Trial = 0,
        TrialSpecial,
        Shareware,
        HASP,
        HASPSpecial,
        Hire,
        HireSpecial,
        NoLicense
    }
}
