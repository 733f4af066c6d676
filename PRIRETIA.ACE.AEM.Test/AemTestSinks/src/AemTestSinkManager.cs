/*
 * Gathers reports from test sinks and binding notifications into one synchronized queue, with a
 * semaphore counting the items queued, and drains them on a monitor thread into per-binding
 * RunData. A load test runs that monitor in the background and counts executions per binding until
 * no item arrives within the timeout, then sets IsTestFinished for callers polling it. A bindings
 * test blocks the caller instead: a one-shot timer enqueues a finish marker, and the monitor
 * checks every creation, removal and event against the binding's state, stops at the first
 * violation and returns its message. Every producer enqueues before releasing the semaphore, so a
 * permit never exists without an item.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using PRIRETIA.ACE.LOG.Foundation;
using PRIRETIA.ACE.NEWAEM.Foundation;

namespace PRIRETIA.ACE.AEM.Test
{
    public class AemTestSinkManager : MBRO
    {
	public static readonly string AEM_TEST_SINK_MANAGER_KEY = "AemTestSinkManager";

	private Dictionary<string, AemTestSink> TestSinks_;

	/// <summary>
	/// Holds BindingData, EventData and BindingTestFinished objects, told apart by type when
	/// dequeued.
	/// </summary>
	private Queue EventQueue_;
	private Semaphore QueueSemaphore_;
	private int TestFinishedTimeout_;

	/// <summary>
	/// Filled and changed by the monitor methods and handed out as is through TestResults.
	/// </summary>
	private Dictionary<BindingDescriptor, RunData> Bindings_;

	private int ExecutionsExpected_;

	private bool IsTestFinished_;
	public bool IsTestFinished {  get { return IsTestFinished_; } }

	private string BindingTestError_;

	public Dictionary<BindingDescriptor, RunData> TestResults { get { return Bindings_; } }

	public AemTestSinkManager()
	{
	    EventQueue_ = Queue.Synchronized(new Queue());
	    QueueSemaphore_ = new Semaphore(0, Int32.MaxValue);
	    TestSinks_ = new Dictionary<string, AemTestSink>();
	    Bindings_ = new Dictionary<BindingDescriptor, RunData>();
	    Communications.PublishObject(this, AEM_TEST_SINK_MANAGER_KEY);

	    // Null means the bindings test passed; StartBindingsTest returns this value.
	    BindingTestError_ = null;
	}

	public void ReportBindingRemoved(BindingDescriptor bindingDescriptor)
	{
	    BindingData bindingTest = new BindingData(bindingDescriptor, DateTime.Now.Ticks, true);
	    EventQueue_.Enqueue(bindingTest);
	    QueueSemaphore_.Release(1);
	}

	public void ReportBindingCreated(BindingDescriptor bindingDescriptor)
	{
	    BindingData bindingTest = new BindingData(bindingDescriptor, DateTime.Now.Ticks, false);
	    EventQueue_.Enqueue(bindingTest);
	    QueueSemaphore_.Release(1);
	}

	public void RegisterSink(SinkDescriptor sinkDescriptor)
	{
	    TestSinks_[sinkDescriptor.Name] = new AemTestSink(sinkDescriptor, this);
	}

	public void AddAction(ActionDescriptor actionDescriptor)
	{
	    AemTestSink testSink = TestSinks_[actionDescriptor.SinkName];
	    testSink.AddAction(actionDescriptor.Name);
	}


	/// <summary>
	/// Returns at once; callers poll IsTestFinished to learn when the monitor has stopped.
	/// </summary>
	public void StartLoadTest(int executionsExpected, int testFinishedTimeout)
	{
	    IsTestFinished_ = false;
	    ExecutionsExpected_ = executionsExpected;
	    TestFinishedTimeout_ = testFinishedTimeout;

	    Thread thread = new Thread(LoadTestActionMonitor);
	    thread.Start();
	}

	public string StartBindingsTest(int testFinishedTimeout)
	{
	    IsTestFinished_ = false;
	    TestFinishedTimeout_ = testFinishedTimeout;

	    Thread monitorThread = new Thread(BindingTestActionMonitor);
	    // Period Infinite makes the timer fire only once, TestFinishedTimeout_ milliseconds after
	    // creation.
	    Timer timer = new Timer(BindingTestStopper, null, TestFinishedTimeout_, Timeout.Infinite);
	    monitorThread.Start();
	    // Join makes the bindings test synchronous, ending on the finish marker or on the first
	    // error.
	    monitorThread.Join();
	    timer.Dispose();

	    return BindingTestError_;
	}

	internal void ReportActionExecution(BindingDescriptor bindingDescriptor, long eventCreated, long eventReceived)
	{
	    EventData actionExecutionData = new EventData(bindingDescriptor, eventCreated, eventReceived);
	    EventQueue_.Enqueue(actionExecutionData);
	    QueueSemaphore_.Release(1);
	}

	private void BindingTestActionMonitor()
	{
	    bool testFinished = false;
	    while(!testFinished)
	    {
		// Waits with no timeout, so this loop ends only on the marker or on a failed check.
		QueueSemaphore_.WaitOne();

		object eventData = EventQueue_.Dequeue();
		if(eventData is BindingTestFinished)
		{
		    testFinished = true;
		}
		else if(eventData is EventData)
		{
		    testFinished = !ProcessEventData(eventData as EventData);
		}
		else if(eventData is BindingData)
		{
		    testFinished = !ProcessBindingData(eventData as BindingData);
		}
	    }
	}

	private void BindingTestStopper(object state)
	{
	    EventQueue_.Enqueue(new BindingTestFinished());
	    QueueSemaphore_.Release(1);
	}

	private bool ProcessBindingData(BindingData bindingData)
	{
	    bool bindingExists = Bindings_.ContainsKey(bindingData.BindingDescriptor);
	    if(!bindingExists)
	    {
		if(bindingData.IsRemoval)
		{
		    BindingTestError_ = "Failed. Trying to remove binding that does not exist.";
		    return false;
		}

		Bindings_[bindingData.BindingDescriptor] = new RunData();
	    }
	    else
	    {
		RunData runData = Bindings_[bindingData.BindingDescriptor];
		// Enabled must differ from IsRemoval: removing an enabled binding gives true != true,
		// which is false and passes; creating it again while enabled gives true != false and
		// fails.
		if(runData.Enabled != bindingData.IsRemoval)
		{
		    BindingTestError_ = "Failed. Trying to enable enabled or disable disabled binding.";
		    return false;
		}

		if(bindingData.IsRemoval)
		{
		    // A binding must see at least one event between being enabled and being removed, since
		    // RunNumber is reset to zero on each change.
		    if(runData.RunNumber == 0)
		    {
			BindingTestError_ = "Failed. No event has ben reported while the binding was enabled.";
			return false;
		    }

		    runData.Enabled = false;
		    runData.Time = bindingData.Time;
		    runData.RunNumber = 0;
		}
		else
		{
		    runData.Enabled = true;
		    runData.Time = bindingData.Time;
		    runData.RunNumber = 0;
		}
	    }

	    return true;
	}

	private bool ProcessEventData(EventData eventData)
	{
	    BindingDescriptor bindingDescriptor = eventData.BindingDescriptor;

	    bool bindingExist = Bindings_.ContainsKey(bindingDescriptor);
	    if(!bindingExist)
	    {
		BindingTestError_ =  "Failed. Event arrived before the binding has been created.";
		return false;
	    }
	    RunData runData = Bindings_[bindingDescriptor];
	    if(!runData.Enabled)
	    {
		// Events created before the removal tick may still be in flight and are accepted without
		// counting; only those created after it fail.
		if(eventData.EventCreated > runData.Time)
		{
		    BindingTestError_ = "Failed. Event arrived after the binding has been disabled.";
		    return false;
		}
	    }
	    else
	    {
		// Runs are counted only while the binding is enabled.
		++runData.RunNumber;
	    }

	    return true;
	}

	private void LoadTestActionMonitor()
	{
	    try
	    {
		while(true)
		{
		    // The timeout is an idle window, not a total duration: with 5000 ms and an event every
		    // second, the loop keeps going until events stop for 5 s.
		    bool signaled = QueueSemaphore_.WaitOne(TestFinishedTimeout_, false);
		    if(!signaled)
		    {
			break;
		    }

		    object raw = EventQueue_.Dequeue();
		    EventData eventData = raw as EventData;
		    // Binding notifications and finish markers are skipped here, but each still uses up
		    // its permit.
		    if(eventData == null)
		    {
			continue;
		    }
		    BindingDescriptor bindingDescriptor = eventData.BindingDescriptor;

		    if(!Bindings_.ContainsKey(bindingDescriptor))
		    {
			// Unlike the bindings test, an unknown binding is created on its first event, so its
			// count starts at 1.
			Bindings_[bindingDescriptor] = new RunData();
		    }
		    RunData runData = Bindings_[bindingDescriptor];
		    ++runData.RunNumber;
		}

		IsTestFinished_ = true;
	    }
	    catch(Exception)
	    {
		// The flag is set before rethrowing so that pollers stop waiting even when the monitor
		// fails.
		IsTestFinished_ = true;
		throw;
	    }
	}
    }
}
