/*
 * How a time is written: as a clock (01:02:05), or with short (1h 2m) or long unit names.
 */
public enum TimeTextFormat
{
    Digital,
    Short,
    Long,
}
