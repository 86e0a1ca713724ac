/*
 * Bundles summary, best record and consume items; all three start null.
 */
using System.Collections.Generic;

public class PlayLog_Result
{
    public PlayLogSummary summary = null;
    public BestRecord best = null;
    public List<MemberConsumeItem> consumeItems = null;
}
