/*
 * Defines the items that travel through the manager's queue and the per-binding result record.
 * EventData and BindingData are read-only snapshots with tick timestamps, BindingTestFinished
 * carries no data and acts only as a stop marker, and RunData is mutable and updated in place by
 * the monitor.
 */
using System;
using PRIRETIA.ACE.NEWAEM.Foundation;

namespace PRIRETIA.ACE.AEM.Test
{
    [Serializable]
    public sealed class RunData
    {
	private int RunNumber_;
	public int RunNumber
	{
	    get { return RunNumber_; }
	    set { RunNumber_ = value; }
	}

	private bool Enabled_;
	public bool Enabled
	{
	    get { return Enabled_; }
	    set { Enabled_ = value; }
	}

	private long Time_;
	public long Time
	{
	    get { return Time_; }
	    set { Time_ = value; }
	}

	/// <summary>
	/// A new record starts enabled with zero runs, so a first creation enables the binding without
	/// a separate step; Time comes from construction, not from the notification.
	/// </summary>
	public RunData()
	{
	    RunNumber_ = 0;
	    Enabled_ = true;
	    Time_ = DateTime.Now.Ticks;
	}
    }

    public sealed class EventData
    {
	private BindingDescriptor BindingDescriptor_;
	public BindingDescriptor BindingDescriptor{ get { return BindingDescriptor_; } }

	private long EventCreated_;
	public long EventCreated { get { return EventCreated_; } }

	private long EventReceived_;
	public long EventReceived { get { return EventReceived_; } }

	public EventData(BindingDescriptor bindingDescriptor, long eventCreated, long eventReceived)
	{
	    BindingDescriptor_ = bindingDescriptor;
	    EventCreated_ = eventCreated;
	    EventReceived_ =  eventReceived;
	}
    }

    public sealed class BindingData
    {
	private BindingDescriptor BindingDescriptor_;
	public BindingDescriptor BindingDescriptor { get { return BindingDescriptor_; } }

	private long Time_;
	public long Time{ get { return Time_; } }

	/// <summary>
	/// True for a removal notice and false for a creation notice.
	/// </summary>
	private bool IsRemoval_;
	public bool IsRemoval{ get { return IsRemoval_; } }

	public BindingData(BindingDescriptor bindingDescriptor, long time, bool isRemoval)
	{
	    BindingDescriptor_ = bindingDescriptor;
	    Time_ = time;
	    IsRemoval_ = isRemoval;
	}
    }

    public sealed class BindingTestFinished
    {
    }
}
