using System;

[System.CodeDom.Compiler.GeneratedCode("System.Text.RegularExpressions.Generator", "8.0.14.22922")]
[System.Runtime.CompilerServices.SkipLocalsInit]
internal sealed class TokenWhitespaceRegex : System.Text.RegularExpressions.Regex
{
    private TokenWhitespaceRegex()
    {
        this.pattern = ResourceStrings.GetString(-526297928);
        this.roptions = System.Text.RegularExpressions.RegexOptions.None;
        System.Text.RegularExpressions.Regex.ValidateMatchTimeout(RegexHelpers.MatchTimeout);
        this.internalMatchTimeout = RegexHelpers.MatchTimeout;
        this.factory = new TokenRunnerFactory();
        this.capsize = 2;
    }

    internal static readonly TokenWhitespaceRegex Instance = new TokenWhitespaceRegex();

    /// <summary>Provides an object that may be used to create a <see cref="System.Text.RegularExpressions.RegexRunner"/> instance.</summary>
    private sealed class TokenRunnerFactory : System.Text.RegularExpressions.RegexRunnerFactory
    {
        protected override System.Text.RegularExpressions.RegexRunner CreateInstance() => new TokenRunner();

        /// <summary>Finite state machine generated for this <see cref="System.Text.RegularExpressions.Regex"/>.</summary>
        internal sealed class TokenRunner : System.Text.RegularExpressions.RegexRunner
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
                if (pos <= inputSpan.Length - 4)
                {
                    int i = inputSpan.Slice(pos).IndexOf((System.ReadOnlySpan<char>)ResourceStrings.GetString(-526297935));
                    if ((uint)i >= (uint)inputSpan.Length)
                    {
                        runtextpos = inputSpan.Length;
                        return false;
                    }

                    pos += i;
                    runtextpos = pos;
                    return true;
                }

                runtextpos = inputSpan.Length;
                return false;
            }

            private bool ScanRemainingFromCurrentPosition(System.ReadOnlySpan<char> inputSpan)
            {
                int pos = runtextpos;
                int start;
                int captureStart;
                int i;
                start = pos;
                ReadOnlySpan<char> slice = inputSpan.Slice(pos);
                // Match the literal token followed by a whitespace character
                if ((uint)slice.Length < 3u || !slice.StartsWith((System.ReadOnlySpan<char>)ResourceStrings.GetString(-526297935)) || !char.IsWhiteSpace(slice[2]))
                {
                    TransferStackCount(0);
                    return false; // The input didn't match.
                }

                pos += 3;
                slice = inputSpan.Slice(pos);
                captureStart = pos;
                i = 0;
                // Match a word character at least 1 times
                while ((uint)i < (uint)slice.Length && RegexHelpers.IsWordChar(slice[i]))
                {
                    i++;
                }

                if (i == 0)
                {
                    TransferStackCount(0);
                    return false; // The input didn't match.
                }

                pos += i;
                Capture(1, captureStart, pos);
                runtextpos = pos;
                Capture(0, start, pos);
                return true;
            }

            // <summary>
            // Removes captures until only the given number is left.
            // </summary>
            // <param name="target">Number of captures to leave.</param>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
            private void TransferStackCount(int target)
            {
                while (Crawlpos() > target)
                {
                    Uncapture();
                }
            }
        }
    }
}
