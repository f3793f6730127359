/*
 * Maps a caller's index onto only the last UserCapacity rows once the list is at least that long;
 * capacity 0 or a shorter list passes indexes through unchanged.
 */
using System.Collections.Generic;
using obveza.Logs;

namespace beltatra.Log.UI {
    public class LogViewRows : List<LogRow> {
        public int UserCapacity { get; set; }

        public LogRow GetProperLogRow(int index) {
            return this[GetProperIndex(index)];
        }

        public LogRecord GetProperLogRecord(int index) {
            return GetProperLogRow(index).LogRecord;
        }

        private int GetProperIndex(int index) {
            if( UserCapacity != 0
                && UserCapacity > Count ) {
                return index;
            } else if( UserCapacity != 0 ) {
                // Count 10, UserCapacity 4, index 0 gives 6, the first of the last four rows.
                return Count - UserCapacity + index;
            }
            // else return all items
            return index;
        }
    }
}
