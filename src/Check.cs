/*
 * Check notice with message, start and end times, and a display flag.
 */
using System;

public class Check
{
    public long tem_check_id = 0L;
    public string check_message;
    public DateTime start_dt;
    public DateTime end_dt;
    public string display_yn;
}
