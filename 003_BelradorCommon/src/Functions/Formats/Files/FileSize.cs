/*
 * Formats a signed byte count with a 1024-based suffix.
 */
using System;

namespace Belrador.Common.Functions.Formats.Files
{
    public static class FileSize
    {
        public static string BytesToString(long byteCount)
        {
            string[] suf = { "B", "KB", "MB", "GB", "TB", "PB", "EB" };
            if (byteCount == 0)
                return "0" + suf[0];
            long bytes = Math.Abs(byteCount);
            // The suffix index is floor(log1024 of the count): 1536 gives index 1 and 1.5, so the
            // result is "1.5KB"; a long never passes index 6, EB.
            int place = Convert.ToInt32(Math.Floor(Math.Log(bytes, 1024)));
            double num = Math.Round(bytes / Math.Pow(1024, place), 1);
            return (Math.Sign(byteCount) * num).ToString() + suf[place];
        }

    }
}
