/*
 * Wraps a DateTime in a new Time object by setting its value field.
 */
namespace SyteLio {
  using System;

  public class TimeTools {
    public static Time construct(DateTime dateTime) {
      Time time = new Time();
      time.value = dateTime;
      return time;
    }
  }
}
