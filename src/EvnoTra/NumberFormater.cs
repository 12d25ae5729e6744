using UnityEngine;

namespace EvnoTra
{
    /// <summary>
    /// Provides additional methods to convert large amounts of currency into a readable format
    /// </summary>
    public static class NumberFormater // Handles all formatting of large currencty values into readable string format.
    {
        private static double[] dividers = new double[] { 1, 1000, 1000000, 1000000000, 1000000000000 };
        private static string[] sufixes = new string[] { string.Empty, ("K"), ("M"), ("B"), ("T") };
        static double newValue = 0;

        static int level = 0;
        /// <summary>
        /// Picks the largest divider that leaves the value under 1000, capped at T. For example,
        /// 2500000 gives level 2 and prints "$2.5M".
        /// </summary>
        public static string Currency(double value, int accuracy = 1)
        {
            level = 0; // the divider level of the number.

            // Values of 999 or less keep level 0, so they print with no suffix.
            if (value > 999)
            {
                foreach (var item in dividers)
                {
                    newValue = value / item;

                    // The last divider stops the loop, so values past trillions still print with
                    // "T", e.g. "$5000.0T".
                    if (newValue < 1000 || level == dividers.Length - 1) // found divider level based on the value;
                        break;

                    level++;
                }
            }

            // Accuracy 1 and 2 give one and two decimals; any other value rounds to a whole
            // number.
            if (accuracy == 1)
                return "$" + (value / dividers[level]).ToString("0.0") + sufixes[level];

            if (accuracy == 2)
                return "$" + (value / dividers[level]).ToString("0.00") + sufixes[level];

            return "$" + (value / dividers[level]).ToString("0") + sufixes[level];
        }

        /// <summary>
        /// Formats time to user readable strings.
        /// </summary>
        public static string Time(float time, string whenReady)
        {
            if (time <= 0)
                return whenReady;

            // Exactly 3600 is not over an hour, so it prints "60:00".
            if (time > 3600)
                return Mathf.Floor(time / 3600).ToString("0") + ":" + Mathf.Floor(time % 3600 / 60).ToString("00") + ":" 
                    + Mathf.Floor(time % 60).ToString("00");

            if (time > 0)
                return Mathf.Floor(time / 60).ToString("00") + ":" + Mathf.Floor(time % 60).ToString("00");

            return time.ToString("0");
        }
    }
}
