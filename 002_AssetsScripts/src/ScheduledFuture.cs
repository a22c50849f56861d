/// <summary>
/// A Future that also carries a period, which JobManager adds to triggerTime after each run instead
/// of removing the future.
/// </summary>
public class ScheduledFuture : Future
{
	public long period;

	public ScheduledFuture(Runnable r, long period): base(r)
	{
		this.period = period;
	}

	public ScheduledFuture(Call0 call, long period): base(call)
	{
		this.period = period;
	}

	public ScheduledFuture(C1 call, object obj, long period): base(call, obj)
	{
		this.period = period;
	}
}
