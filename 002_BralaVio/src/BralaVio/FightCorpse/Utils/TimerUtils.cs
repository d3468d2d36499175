using System.Collections.Generic;

namespace BralaVio.FightCorpse.Utils
{
    public static class TimerUtils
    {
        /// <summary>
        /// Seconds as two-digit parts joined by ':', one part for each unit asked for. A unit left
        /// out folds into the next one shown: 3725 with minutes and seconds gives "62:05", with
        /// hours, minutes and seconds "01:02:05". What is below the last unit shown is dropped.
        /// </summary>
        public static string Convert(int seconds, bool isDay, bool isHour, bool isMinute, bool isSecond)
        {
            int rest = seconds < 0 ? 0 : seconds;
            List<string> parts = new List<string>();
            if (isDay)
            {
                parts.Add((rest / 86400).ToString("00"));
                rest = rest % 86400;
            }
            if (isHour)
            {
                parts.Add((rest / 3600).ToString("00"));
                rest = rest % 3600;
            }
            if (isMinute)
            {
                parts.Add((rest / 60).ToString("00"));
                rest = rest % 60;
            }
            if (isSecond)
            {
                parts.Add(rest.ToString("00"));
            }
            return string.Join(":", parts.ToArray());
        }
    }
}
