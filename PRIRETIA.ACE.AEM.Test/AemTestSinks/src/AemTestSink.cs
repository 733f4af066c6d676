/*
 * Registers a sink with the "AEM" event manager and, for each action added, wires a handler that
 * reports the action's executions to the owning AemTestSinkManager. Each received test event
 * becomes a binding descriptor keyed by sink, action, event source and event name, and is reported
 * with its creation ticks and the ticks at receipt.
 */
using System;
using PRIRETIA.ACE.LOG.Foundation;
using PRIRETIA.ACE.NEWAEM.Foundation;

namespace PRIRETIA.ACE.AEM.Test
{
    public class AemTestSink
    {
	private SinkDescriptor SinkDescriptor_;
	private System.Collections.Generic.Dictionary<string, ActionHandler> ActionHandlers_;

	private IEventManager EventManager_;
      
	AemTestSinkManager TestSinkManager_;

	public SinkDescriptor Descriptor { get { return SinkDescriptor_; } }

	/// <summary>
        /// Constructor.
	/// </summary>
        /// <param name="sinkDescriptor">Sink descriptor.</param>
	/// <param name="testSinkManager">Test sink manager.</param>
	public AemTestSink(SinkDescriptor sinkDescriptor, AemTestSinkManager testSinkManager)
	{
	    TestSinkManager_ = testSinkManager;
	    SinkDescriptor_ = sinkDescriptor;
	    ActionHandlers_ = new System.Collections.Generic.Dictionary<string, ActionHandler>();

	    // The connection happens in the constructor, so an object must already be published under
	    // "AEM" before any sink is built; RegisterSink is called on whatever the cast returns.
	    EventManager_ = Communications.ConnectToObject("AEM") as IEventManager;
	    EventManager_.RegisterSink(sinkDescriptor);
	}

	public void AddAction(string actionName)
	{
	    // Adding an existing action name replaces the stored handler and calls the event manager's
	    // AddAction again for the same descriptor.
	    ActionHandlers_[actionName] = new ActionHandler(this, SinkDescriptor_.Name, actionName, TestSinkManager_);

	    var actionDescriptor = new ActionDescriptor(SinkDescriptor_.Name, actionName);
	    // The adapter wraps the instance just stored, so incoming events go to the handler now
	    // held under this action name.
	    var remoteAction = new RemoteActionAdapter(ActionHandlers_[actionName].HandleAction);
	    EventManager_.AddAction(actionDescriptor, VisibilityLevel.AC_BROW, remoteAction);
	}

	private class ActionHandler
	{
	    private string SinkName_;
	    private string ActionName_;
	    private AemTestSink TestSink_;
	    private AemTestSinkManager TestSinkManager_;
	    
	    public ActionHandler(AemTestSink testSink, string sinkName, string actionName, AemTestSinkManager testSinkManager)
	    {
		TestSinkManager_ = testSinkManager;
		TestSink_ = testSink;
		SinkName_ = sinkName;
		ActionName_ = actionName;
	    }

	    public void HandleAction(object sender, EventArgs eventArgs)
	    {
		EventsCollection eventsCollection = eventArgs as EventsCollection;

		// A single call may deliver several events, and each is reported separately to the
		// manager's queue.
		foreach(EventsCollectionItem item in eventsCollection.Events)
		{
		    var testEvent = item.EventArgs as TestEvent;
		    BindingDescriptor bindingDescriptor = new BindingDescriptor(SinkName_, ActionName_, testEvent.SourceName, testEvent.Name, true);
		    // The receive time is stamped here rather than by the manager, so queue delay is not
		    // counted in it.
		    TestSinkManager_.ReportActionExecution(bindingDescriptor, testEvent.Created, DateTime.Now.Ticks);
		}
	    }
	}
    }
}
