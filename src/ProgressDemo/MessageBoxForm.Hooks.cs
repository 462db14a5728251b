namespace ProgressDemo
{
    internal partial class MessageBoxForm
    {
        // Start-up hooks of the form and its panel: nothing to prepare.
        internal static void PrepareForm(MessageBoxForm form)
        {
        }

        internal partial class GradientPanel
        {
            internal static void PreparePanel(GradientPanel panel)
            {
            }
        }
    }
}
