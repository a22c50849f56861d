/*
 * Runs delayed and repeating callbacks from a polled update. schedule adds a one-shot Future and
 * scheduleAtFixRate adds a ScheduledFuture with a period, each timed in wall-clock milliseconds.
 * update must be called repeatedly and fires every due item on the calling thread. While update
 * runs, new schedules go to pending lists that are merged at the start of the next update, so a
 * callback that schedules more work never changes the lists being walked.
 */
using UnityEngine;

using System.Collections.Generic;
using System;

public class JobManager
{

    /// <summary>
    /// One-shot futures, removed once they run or are cancelled.
    /// </summary>
    static List<Future> futures = new List<Future>();
    /// <summary>
    /// Repeating futures, which stay here until cancelled.
    /// </summary>
    static List<ScheduledFuture> scheduledFutures = new List<ScheduledFuture>();

    static List<Future> pendingFutures = new List<Future>();
    static List<ScheduledFuture> pendingScheduledFutures = new List<ScheduledFuture>();

    /// <summary>
    /// True during update, which sends new schedules to the pending lists.
    /// </summary>
    static bool isUpdating;

    public static long currentMilliseconds()
	{
		// DateTime ticks are 100 ns each, so dividing by 10000 gives milliseconds since DateTime's
		// epoch in UTC.
		return System.DateTime.UtcNow.Ticks/10000;
	}

    public static Future schedule(Runnable r, long delay)
    {
        Future future = new Future(r);
        // Trigger time is absolute: a delay of 500 at now = 1000 gives 1500, and the first update
        // at or after 1500 runs it.
        future.triggerTime = currentMilliseconds() + delay;

        if (isUpdating == true)
            pendingFutures.Add(future);
        else
            futures.Add(future);
        return future;
    }

    public static Future schedule(Call0 call, long delay)
    {
        Future future = new Future(call);
        future.triggerTime = currentMilliseconds() + delay;

        if (isUpdating == true)
            pendingFutures.Add(future);
        else
            futures.Add(future);
        return future;
    }

    public static Future schedule(C1 call, object tar, long delay)
    {
        Future future = new Future(call, tar);
        future.triggerTime = currentMilliseconds() + delay;

        if (isUpdating == true)
            pendingFutures.Add(future);
        else
            futures.Add(future);
        return future;
    }

    public static ScheduledFuture scheduleAtFixRate(Runnable r, long delay, long period)
    {
        ScheduledFuture future = new ScheduledFuture(r, period);
        // The first run follows delay, and later runs come period apart.
        future.triggerTime = currentMilliseconds() + delay;

        if (isUpdating == true)
            pendingScheduledFutures.Add(future);
        else
            scheduledFutures.Add(future);
        return future;
    }

    public static ScheduledFuture scheduleAtFixRate(Call0 call, long delay, long period)
    {
        ScheduledFuture future = new ScheduledFuture(call, period);
        future.triggerTime = currentMilliseconds() + delay;

        if (isUpdating == true)
            pendingScheduledFutures.Add(future);
        else
            scheduledFutures.Add(future);
        return future;
    }

    public static ScheduledFuture scheduleAtFixRate(C1 call, object obj, long delay, long period)
    {
        ScheduledFuture future = new ScheduledFuture(call, obj, period);
        future.triggerTime = currentMilliseconds() + delay;

        if (isUpdating == true)
            pendingScheduledFutures.Add(future);
        else
            scheduledFutures.Add(future);
        return future;
    }

    public static void update()
    {
        isUpdating = true;

        long now = currentMilliseconds();

        int size;
        int i;

        // Futures scheduled from callbacks during the previous update join here, so they are
        // checked no earlier than this update.
        if ((size = pendingFutures.Count) > 0)
        {
            for (i = 0; i < size; i++)
            {
                futures.Add(pendingFutures[i]);
            }
            pendingFutures.Clear();
        }

        if ((size = pendingScheduledFutures.Count) > 0)
        {
            for (i = 0; i < size; i++)
            {
                scheduledFutures.Add(pendingScheduledFutures[i]);
            }
            pendingScheduledFutures.Clear();
        }

        if ((size = futures.Count) > 0)
        {
            Future future;
            // Walking backwards keeps the remaining indexes valid after RemoveAt.
            for (i = size - 1; i > -1; i--)
            {
                future = futures[i];
                // Cancelled futures are dropped without running, even when they are due.
                if (future.isCancelled == true)
                    futures.RemoveAt(i);
                else if (future.triggerTime <= now)
                {
                    future.run();
                    futures.RemoveAt(i);
                }
            }
        }

        if ((size = scheduledFutures.Count) > 0)
        {
            ScheduledFuture future;
            for (i = size - 1; i > -1; i--)
            {
                future = scheduledFutures[i];
                if (future.isCancelled == true)
                    scheduledFutures.RemoveAt(i);
                else if (future.triggerTime <= now)
                {
                    future.run();
                    // Advances from the old trigger time rather than from now, so the rate holds;
                    // with period 100 and an update 350 ms late, it fires once per update until it
                    // catches up.
                    future.triggerTime += future.period;
                }
            }
        }

        isUpdating = false;
    }

}
