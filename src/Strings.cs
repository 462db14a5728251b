using System.Collections.Generic;

namespace EggLottery
{
    // Texts and resource addresses the code reads by name.
    internal static class Strings
    {
        public const string ZadanSound2Uri = "pack://application:,,,/Resources/ZadanSound2.wav";
        public const string ZadanSound4Uri = "pack://application:,,,/Resources/ZadanSound4.wav";
        public const string ZadanSound1Uri = "pack://application:,,,/Resources/ZadanSound1.wav";
        public const string ZadanSound3Uri = "pack://application:,,,/Resources/ZadanSound3.wav";
        public const string AlreadyAtTop = "Already at top";
        public const string AlreadyAtBottom = "Already at bottom";
    }

    internal static class Lbl
    {
        public const string SamplePath = "EggLottery Sample 1.egg";
        public const string SampleNoHasNotBeenInstalled = "This sample has not been installed: ";
    }

    internal static class LanguageUtility
    {
        private static readonly Dictionary<string, string> texts = new Dictionary<string, string>
        {
            { "frmLottery_Msg_ShowExitConfirm", "Exit the draw?" },
            { "frmLottery_Msg_LimitExceed", "The trial version stops after 50 draws." },
            { "frmLottery_Msg_PrizeCountZero", "No prize can be drawn: every prize ratio is 0." },
            { "frmLottery_Msg_NoPrizeRemain", "No prize remains." },
            { "frmLottery_Msg_RetryCountExceed", "No prize could be drawn: please check the prize settings." },
        };

        public static string GetResObj(string key)
        {
            string text;
            return texts.TryGetValue(key, out text) ? text : key;
        }
    }
}
