public class Future
{	
	public long triggerTime;
	public bool isCancelled;

	protected Runnable r;
	protected Call0 call;
	protected C1 c1;
	protected object src;

	public Future(Runnable r)
	{
		this.r = r;
	}

	public Future(Call0 call)
	{
		this.call = call;
	}

	public Future(C1 call, object tar)
	{
		this.c1 = call;
		this.src = tar;
	}

	public void cancel()
	{
		isCancelled = true;
	}

	/// <summary>
	/// Runs the first target that is set, in this order: Runnable, then the call without an
	/// argument when it is set, then c1(src). A cancelled future does nothing.
	/// </summary>
	public void run()
	{
		if (isCancelled)
			return;
		if (r != null)
		{
			r.run();
			return;
		}
		// The Call0 is used only when the future was built with one.
		if (call != null)
		{
			call();
			return;
		}
		c1(src);
	}
}
