/*
 * Computes the time from a local moment until the next midnight of a business-day time zone, and
 * gives that midnight in local time.
 */
using System;

namespace beltatra.Common.Tools
{
	public class NextDayIntervalProducer
	{
		public TimeZoneInfo LocalTimeZone { get; }
		public TimeZoneInfo BusinessDayTimeZone { get; }

		public NextDayIntervalProducer(TimeZoneInfo businessDayTimeZone, TimeZoneInfo localTimeZone = null)
		{
			BusinessDayTimeZone = businessDayTimeZone;
			LocalTimeZone = localTimeZone ?? TimeZoneInfo.Local;
		}

		public int GetInterval(DateTime localTime, out DateTime nextDayLocalTime)
		{
			var businessTime = TimeZoneInfo.ConvertTime(localTime, LocalTimeZone, BusinessDayTimeZone);
			var nextBusinessDay = businessTime.Date.AddDays(1);
			nextDayLocalTime = TimeZoneInfo.ConvertTime(nextBusinessDay, BusinessDayTimeZone, LocalTimeZone);
			// The result is in milliseconds, rounded up: 999.5 gives ceil(998.5)+1 = 1000. At
			// exactly business midnight, the full day of 86400000 is returned.
			return (int)Math.Ceiling((nextBusinessDay - businessTime).TotalMilliseconds - 1) + 1;
		}
	}
}
