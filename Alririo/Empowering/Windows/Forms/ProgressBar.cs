namespace Alririo.Empowering.Windows.Forms
{
    /// <summary>A progress bar driven by a percentage.</summary>
    public class ProgressBar : System.Windows.Forms.ProgressBar
    {
        private int percentage;

        /// <summary>0 to 100; moves the bar to that share of its range.</summary>
        public int Percentage
        {
            get { return percentage; }
            set
            {
                percentage = value;
                Value = Minimum + (Maximum - Minimum) * percentage / 100;
            }
        }
    }
}
