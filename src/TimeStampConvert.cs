/*
 * Gives millisecond counts since a fixed 1970 start time and shifts the current time toward a
 * +09:00 offset.
 */
using System;

public class TimeStampConvert {
	private DateTime javaTimeStart = DateTime.Parse("1970-01-01 09:00:00");

	public TimeStampConvert () {
	}
	
	public long ConvertJavaTimeStamp(DateTime time) {
		// Example: 1970-01-01 09:00:01 gives 1000, and earlier times give negative values.
		// Convert.ToInt64 rounds fractional milliseconds.
		TimeSpan javaTimeStamp = time - javaTimeStart;
		long result = Convert.ToInt64(javaTimeStamp.TotalMilliseconds);
		
		return result;
	}
	
	
	public void ConvertTimeZone() {
		TimeZone localZone = TimeZone.CurrentTimeZone;
		TimeSpan currentOffset = localZone.GetUtcOffset(DateTime.Now);
		DateTime now = DateTime.Now;
		TimeZoneInfo timeZoneInfo = TimeZoneInfo.Local;

		TimeSpan koreaOffset = new TimeSpan(9, 0, 0);
		TimeZoneInfo koreaZone = TimeZoneInfo.CreateCustomTimeZone("KOR", koreaOffset, "(UTC +0900)", "KOR");
		// Example: a local base offset of +01:00 gives an 8-hour shift.
		TimeSpan operateOffset = koreaZone.BaseUtcOffset - timeZoneInfo.BaseUtcOffset;
		DateTime koreaOperateTime = now.AddSeconds(operateOffset.TotalSeconds);
	}
}
