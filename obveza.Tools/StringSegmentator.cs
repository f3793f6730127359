/*
 * Cuts a string into fixed-length segments, padding the last with spaces, and returns them one by
 * one. Past the end, GetNext keeps returning an all-space segment. Reset rewinds to the first
 * segment.
 */
using System;

namespace obveza.Tools
{
    public sealed class StringSegmentator
    {
        private Int32 _currentIndex;
        private readonly String[] _segmentCollection;
        private readonly String _spacedLine;

        public Boolean IsFullyRead => _currentIndex >= _segmentCollection.Length;
        public Boolean IsCurrentFirst => _currentIndex == 0;
        public Boolean IsCurrentLast => _currentIndex == _segmentCollection.Length - 1;

        public StringSegmentator(String source, Int32 segmentLength)
        {
            _spacedLine = new String(' ', segmentLength);

            // Null or empty input becomes one blank segment, so IsCurrentLast is true at the
            // start.
            if (String.IsNullOrEmpty(source))
            {
                _segmentCollection = new[]
                {
                    _spacedLine
                };
                return;
            }

            // Ceiling division. With length 5 and segment size 2, 5 / 2 = 2, raised to 3 because 4
            // < 5.
            Int32 segmentCount = source.Length / segmentLength;
            if (segmentCount * segmentLength < source.Length)
                segmentCount++;

            _segmentCollection = new String[segmentCount];
            for (Int32 i = 0, j = 0; i < source.Length; i += segmentLength, j++)
            {
                Boolean hasMoreSegment = i + segmentLength < source.Length;
                // "abcde" with segment size 2 gives "ab", "cd" and "e ". A final segment of
                // exactly full length goes through PadRight unchanged.
                _segmentCollection[j] = hasMoreSegment ? source.Substring(i, segmentLength) : source.Substring(i).PadRight(segmentLength);
            }
        }

        public String GetNext()
        {
            return IsFullyRead ? _spacedLine : _segmentCollection[_currentIndex++];
        }

        public void Reset()
        {
            _currentIndex = 0;
        }
    }
}
