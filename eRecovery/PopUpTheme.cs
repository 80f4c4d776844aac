using System.Drawing;
using System.Windows.Forms;

namespace eRecovery
{
    /// <summary>
    /// The AppearanceChange colours of the eRecovery popups and wizards: the grey scheme with
    /// black text for Aspire, the blue-grey scheme with dark blue text otherwise; buttons keep
    /// their face and get white text in the blue-grey scheme.
    /// </summary>
    internal static class PopUpTheme
    {
        public static void Apply(Form form)
        {
            bool aspire = PopUp_DeleteBk.AppearanceChange == PopUp_DeleteBk.ModelEnum.Aspire;
            form.BackColor = aspire ? Color.FromArgb(242, 242, 242) : Color.FromArgb(194, 207, 218);
            Apply(form, form.BackColor, aspire ? Color.FromArgb(0, 0, 0) : Color.FromArgb(3, 62, 104), aspire);
        }

        private static void Apply(Control parent, Color back, Color fore, bool aspire)
        {
            foreach (Control control in parent.Controls)
            {
                if (control is ButtonBase)
                {
                    if (!aspire)
                        control.ForeColor = Color.FromArgb(255, 255, 255);
                    continue;
                }
                control.BackColor = back;
                control.ForeColor = fore;
                Apply(control, back, fore, aspire);
            }
        }
    }
}
