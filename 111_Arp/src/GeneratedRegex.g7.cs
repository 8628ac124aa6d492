using System;

[System.CodeDom.Compiler.GeneratedCode("System.Text.RegularExpressions.Generator", "8.0.14.22922")]
[System.Runtime.CompilerServices.SkipLocalsInit]
internal sealed class VersionRegex : System.Text.RegularExpressions.Regex
{
    private VersionRegex()
    {
        this.pattern = ResourceStrings.GetString(-526297767);
        this.roptions = System.Text.RegularExpressions.RegexOptions.None;
        System.Text.RegularExpressions.Regex.ValidateMatchTimeout(RegexHelpers.MatchTimeout);
        this.internalMatchTimeout = RegexHelpers.MatchTimeout;
        this.factory = new VersionRunnerFactory();
        this.capsize = 1;
    }

    internal static readonly VersionRegex Instance = new VersionRegex();

    /// <summary>Provides an object that may be used to create a <see cref="System.Text.RegularExpressions.RegexRunner"/> instance.</summary>
    private sealed class VersionRunnerFactory : System.Text.RegularExpressions.RegexRunnerFactory
    {
        protected override System.Text.RegularExpressions.RegexRunner CreateInstance() => new VersionRunner();

        /// <summary>Finite state machine generated for this <see cref="System.Text.RegularExpressions.Regex"/>.</summary>
        internal sealed class VersionRunner : System.Text.RegularExpressions.RegexRunner
        {
            /// <summary>Scan the <paramref name="inputSpan"/> starting from base.runtextstart for the next match.</summary>
            /// <param name="inputSpan">The text being scanned by the regular expression.</param>
            protected override void Scan(System.ReadOnlySpan<char> inputSpan)
            {
                while (ScanInput(inputSpan) &&
                    !ScanRemainingFromCurrentPosition(inputSpan) &&
                    runtextpos != inputSpan.Length)
                {
                    runtextpos++;
                    if (RegexHelpers.UseTimeoutCheck)
                    {
                        CheckTimeout();
                    }
                }
            }

            private bool ScanInput(System.ReadOnlySpan<char> inputSpan)
            {
                int pos = runtextpos;
                if (pos <= inputSpan.Length - 7)
                {
                    int i = RegexHelpers.FindFirstTokenChar(inputSpan.Slice(pos));
                    if (i >= 0)
                    {
                        pos += i;
                        runtextpos = pos;
                        return true;
                    }
                }

                runtextpos = inputSpan.Length;
                return false;
            }

            private bool ScanRemainingFromCurrentPosition(System.ReadOnlySpan<char> inputSpan)
            {
                int pos = runtextpos;
                int start;
                int i;
                int i1;
                int i2;
                System.ReadOnlySpan<char> slice;
                int i3;
                start = pos;
                i = 0;
                slice = inputSpan.Slice(pos);
                // Match a digit at least 1 times at most 3 times
                while ((uint)i < 3u && (uint)i < (uint)slice.Length && char.IsDigit(slice[i]))
                {
                    i++;
                }

                if (i == 0)
                {
                    return false; // The input didn't match.
                }

                slice = slice.Slice(i);
                pos += i;
                if (slice.IsEmpty || slice[0] != '.')
                {
                    return false; // The input didn't match.
                }

                pos++;
                slice = inputSpan.Slice(pos);
                i1 = 0;
                // Match a digit at least 1 times at most 3 times
                while ((uint)i1 < 3u && (uint)i1 < (uint)slice.Length && char.IsDigit(slice[i1]))
                {
                    i1++;
                }

                if (i1 == 0)
                {
                    return false; // The input didn't match.
                }

                slice = slice.Slice(i1);
                pos += i1;
                if (slice.IsEmpty || slice[0] != '.')
                {
                    return false; // The input didn't match.
                }

                pos++;
                slice = inputSpan.Slice(pos);
                i2 = 0;
                // Match a digit at least 1 times at most 3 times
                while ((uint)i2 < 3u && (uint)i2 < (uint)slice.Length && char.IsDigit(slice[i2]))
                {
                    i2++;
                }

                if (i2 == 0)
                {
                    return false; // The input didn't match.
                }

                slice = slice.Slice(i2);
                pos += i2;
                if (slice.IsEmpty || slice[0] != '.')
                {
                    return false; // The input didn't match.
                }

                pos++;
                slice = inputSpan.Slice(pos);
                i3 = 0;
                // Match a digit at least 1 times at most 3 times
                while ((uint)i3 < 3u && (uint)i3 < (uint)slice.Length && char.IsDigit(slice[i3]))
                {
                    i3++;
                }

                if (i3 == 0)
                {
                    return false; // The input didn't match.
                }

                pos += i3;
                runtextpos = pos;
                Capture(0, start, pos);
                return true;
            }
        }
    }
}
