// The used-space bar of a volume (Asset/Summary/SshVolumes.aspx) from its use as df prints it ("42%").
using System;
using System.Globalization;

namespace LS
{
    public static class DiskUsageBar
    {
        private const int TrackPixels = 140;

        /// <summary>The used percentage (0–100) of a value such as "42%" or 42; 0 when it is no number.</summary>
        public static int Width(object percentage)
        {
            var text = Convert.ToString(percentage, CultureInfo.InvariantCulture)?.Trim().TrimEnd('%') ?? "";
            if (!double.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out var value)) return 0;
            return (int)Math.Round(Math.Max(0, Math.Min(100, value)));
        }

        /// <summary>The width in pixels of the used part of the 140-pixel bar.</summary>
        public static int PixelWidth(object percentage) => Width(percentage) * TrackPixels / 100;
    }
}
