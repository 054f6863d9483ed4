// Stand-in for Android.Text: text change events, truncation, input types and the relative
// time spans of DateUtils.
using System;
using System.Collections.Generic;

namespace Android.Text
{
    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text, int start, int before, int after)
        {
            Text = text;
            Start = start;
            BeforeCount = before;
            AfterCount = after;
        }

        public IEnumerable<char> Text { get; }
        public int Start { get; }
        public int BeforeCount { get; }
        public int AfterCount { get; }
    }

    public class AfterTextChangedEventArgs : EventArgs
    {
    }

    [Flags]
    public enum InputTypes
    {
        Null = 0,
        ClassText = 1,
        ClassNumber = 2
    }

    public static class TextUtils
    {
        public static bool IsEmpty(string str) => string.IsNullOrEmpty(str);

        public sealed class TruncateAt : Java.Lang.Object
        {
            private TruncateAt()
            {
            }

            public static readonly TruncateAt Start = new TruncateAt();
            public static readonly TruncateAt End = new TruncateAt();
        }
    }
}

namespace Android.Text.Format
{
    [Flags]
    public enum FormatStyleFlags
    {
        AbbrevRelative = 0x40000
    }

    public static class DateUtils
    {
        public const long SecondInMillis = 1000;
        public const long MinuteInMillis = 60 * SecondInMillis;
        public const long HourInMillis = 60 * MinuteInMillis;
        public const long DayInMillis = 24 * HourInMillis;
        public const long WeekInMillis = 7 * DayInMillis;

        /// <summary>How long ago time was, counted in whole units of at least minResolution, in Dutch.</summary>
        public static string GetRelativeTimeSpanString(long time, long now, long minResolution, FormatStyleFlags flags)
        {
            // The text is always Dutch and flags is ignored, whereas Android follows the device's
            // language and abbreviates only under AbbrevRelative.
            long span = Math.Abs(now - time);
            bool past = now >= time;
            // A future time gets the bare count, such as "5 min.", where Android phrases it as
            // lying ahead.
            string Unit(long count, string one, string many) => count + " " + (count == 1 ? one : many) + (past ? " geleden" : "");
            if (span < MinuteInMillis && minResolution < MinuteInMillis)
            {
                return Unit(span / SecondInMillis, "sec.", "sec.");
            }
            if (span < HourInMillis && minResolution < HourInMillis)
            {
                return Unit(span / MinuteInMillis, "min.", "min.");
            }
            if (span < DayInMillis && minResolution < DayInMillis)
            {
                return Unit(span / HourInMillis, "uur", "uur");
            }
            if (span < WeekInMillis && minResolution < WeekInMillis)
            {
                long days = span / DayInMillis;
                if (days == 0)
                {
                    return "Vandaag";
                }
                if (days == 1)
                {
                    return past ? "Gisteren" : "Morgen";
                }
                return Unit(days, "dag", "dagen");
            }
            // A week or more gives a count of weeks here, while Android shows the date instead.
            return Unit(span / WeekInMillis, "week", "weken");
        }
    }
}
