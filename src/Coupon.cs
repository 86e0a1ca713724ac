/*
 * Coupon record with count, validity window, gold and item_id; unlike the other Local objects,
 * local is not allocated, so it starts null.
 */
using System;

public class CouPon
{
    public long coupon_id = 0L;
    public long partner_id = 0L;
    public long cnt = 0L;
    public DateTime start_dt;
    public DateTime end_dt;
    public string type;
    public CouponLocal local;
    public long gold = 0L;
    public long item_id = 0L;
}

public class CouponLocal
{
    public long coupon_id = 0L;
    public string lang;
    public string name;
}
