using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

using PRIRETIA.ACE.MOM.Foundation;
using PRIRETIA.ACE.LOG.Foundation;

namespace PRIRETIA.ACE.MOM.CCCStub.Implementation
{
  /// <summary>
  /// Numbering starts at 1, so the integer settings 1, 2 and 3 map to Healthy, Halt and Exception.
  /// Any other integer still casts, and then no branch in the command methods matches it.
  /// </summary>
  public enum DebugAction
  {
    Healthy = 1,
    Halt,
    Exception
  }

  /// <summary>
  /// Sent with every message so that subscribers can tell quiesce, exit, runtime start and
  /// connection events apart from plain Info text.
  /// </summary>
  public enum EventType
  {
    Info,
    Quiesce,
    Exit,
    StartRunTime,
    AckConnection,
    NormalConnection,
    BadConnection,
  }

  #region Stub CCC

  //**********************************************************************************
  //
  // Class:  Stub CCC
  //
  //**********************************************************************************

  public sealed class CCCStub_Implementation : PRIRETIA.ACE.LOG.Foundation.MBRO, ICCC, ICCCConnect
  {
    #region Constants

    /// <summary>
    /// Milliseconds that a Halt action blocks the calling thread, which is 30 seconds.
    /// </summary>
    private const int SleepTime = 30000;

    #endregion
    #region Properties
    public bool IsCCC0
    {
      get { return IsCCC0_; }
    }

    ///////////////////////////////////////////////////////////
    // User defined event to report communication
    //
    public delegate void StringDelegate(string s, EventType eventType);
    /// <summary>
    /// Each method copies this event into a local before testing it for null. An unsubscribe that
    /// happens between the test and the call then cannot leave a null to be invoked.
    /// </summary>
    public event StringDelegate ReportCommunication;
    #endregion


    #region Public Declarations

    /// <summary>
    /// Every action defaults to Healthy and is overwritten only when ReadSettings parses the
    /// matching setting.
    /// </summary>
    public DebugAction AttachDebugAction = DebugAction.Healthy;
    public DebugAction StartRunTimeDebugAction = DebugAction.Healthy;
    public DebugAction StartComponentDebugAction = DebugAction.Healthy;
    public DebugAction StopComponentDebugAction = DebugAction.Healthy;
    public DebugAction QuiesceDebugAction = DebugAction.Healthy;
    public DebugAction ExitDebugAction = DebugAction.Healthy;

    #endregion

    #region Names

    static readonly string CCCStub_Implementation_Name = "CCCStub";
    static readonly string MOM_Implementation_Name = "MOM";
    #endregion


    #region Default Constructor
    /// <summary>
    /// ReadSettings runs first, so the debug actions are in place before any call arrives.
    /// Communications.Initialize must come before ConnectToObject. The "as" cast leaves IMOM null
    /// if the object found does not implement IMOM.
    /// </summary>
    public CCCStub_Implementation(bool isCCC0)
    {
      ReadSettings();                                                     // For Debug

      IsCCC0_ = isCCC0;

      ComponentList_ = new List<string>();
      PRIRETIA.ACE.LOG.Foundation.Communications.Initialize(false, CCCStub_Implementation_Name);
      IMOM = Communications.ConnectToObject(MOM_Implementation_Name) as IMOM;
    }
    #endregion


    #region Public Methods

    #region GetXManifest

    /// <summary>
    /// No manifest is provided; callers always get null.
    /// </summary>
    public PRIRETIA.ACE.CLI.Foundation.XManifest GetXManifest()
    {
      return null;
    }
    #endregion


    #region Start
    /// <summary>
    /// The whole body, including the debug action, runs only when a subscriber exists; without one,
    /// Start just returns true. Halt also returns true, once the 30-second sleep ends.
    /// </summary>
    public bool Start(string componentName, string[] args)
    {
      StringDelegate del = ReportCommunication;
      if (del != null)
      {
        del("-->Start: " + componentName, EventType.Info);

        // "runtime" is matched without regard to case and is never added to the component list.
        if (componentName.Equals("runtime", StringComparison.InvariantCultureIgnoreCase))
        {
          if (StartRunTimeDebugAction == DebugAction.Healthy)
          {
            del(componentName + " Started", EventType.StartRunTime);
          }
          else if (StartRunTimeDebugAction == DebugAction.Halt)
          {
            Thread.Sleep(SleepTime);
          }
          else if (StartRunTimeDebugAction == DebugAction.Exception)
          {
            throw new ApplicationException("Start Run Time Exception");
          }
        }
        else
        {
          if (StartComponentDebugAction == DebugAction.Healthy)
          {
            del(componentName + " Started", EventType.Info);
            // Duplicates are skipped. Starting "A" twice and then calling Quiesce returns ["A"],
            // not ["A", "A"].
            if(ComponentList_.Contains(componentName) == false)
            {
              ComponentList_.Add(componentName);
            }
          }
          else if (StartComponentDebugAction == DebugAction.Halt)
          {
            Thread.Sleep(SleepTime);
          }
          else if (StartComponentDebugAction == DebugAction.Exception)
          {
            throw new ApplicationException("Start Component Exception");
          }
        }
      }
      return true;
    }
    #endregion


    #region Quiesce
    /// <summary>
    /// On Healthy, the snapshot is returned at once while the report is sent later from another
    /// thread. Because the list is cleared, a second Quiesce returns an empty array. Halt returns
    /// null after sleeping, and an action value with no branch also returns null.
    /// </summary>
    public string[] Quiesce()
    {
      if (QuiesceDebugAction == DebugAction.Healthy)
      {
        Thread thread = new Thread(SleepOnQuiesce);
        thread.Start();
        return ComponentListToArray();
      }
      else if (QuiesceDebugAction == DebugAction.Halt)
      {
        Thread.Sleep(SleepTime);
        return null;
      }
      else if (QuiesceDebugAction == DebugAction.Exception)
      {
        throw new ApplicationException("Quiesce Exception");
      }
      return null;
    }
    #endregion


    #region Stop
    /// <summary>
    /// The component is removed from the list only when a subscriber exists, so with no subscriber
    /// it stays in what Quiesce returns.
    /// </summary>
    public void Stop(string componentName)
    {
      if (StopComponentDebugAction == DebugAction.Healthy)
      {
        StringDelegate del = ReportCommunication;
        if (del != null)
        {
          del("-->Stop: " + componentName, EventType.Info);
          del(componentName + " Stopped", EventType.Info);
          if (ComponentList_.Contains(componentName))
          {
            ComponentList_.Remove(componentName);
          }
        }
      }
      else if (StopComponentDebugAction == DebugAction.Halt)
      {
        Thread.Sleep(SleepTime);
      }
      else if (StopComponentDebugAction == DebugAction.Exception)
      {
        throw new ApplicationException("Stop Component Exception");
      }
    }
    #endregion


    #region Exit
    /// <summary>
    /// Exit
    /// </summary>
    public void Exit()
    {
      // Healthy only raises an Exit event and stops nothing itself.
      if (ExitDebugAction == DebugAction.Healthy)
      {
        StringDelegate del = ReportCommunication;
        if (del != null)
        {
          del("--> Exit Command", EventType.Exit);
        }
      }
      else if (ExitDebugAction == DebugAction.Halt)
      {
        Thread.Sleep(SleepTime);
      }
      else if (ExitDebugAction == DebugAction.Exception)
      {
        throw new ApplicationException("Exit Exception");
      }
    }
    #endregion

    #region Connection
    /// <summary>
    /// The three connection methods ignore every debug action and only raise their event when a
    /// subscriber exists.
    /// </summary>
    public void AckConnection()
    {
      StringDelegate del = ReportCommunication;
      if (del != null)
      {
        del("-->Connection Acknowledged", EventType.AckConnection);
      }
    }

    public void NormalConnection()
    {
      StringDelegate del = ReportCommunication;
      if (del != null)
      {
        del("-->Normal Connection", EventType.NormalConnection);
      }
    }

    public void BadConnection()
    {
      StringDelegate del = ReportCommunication;
      if (del != null)
      {
        del("-->Bad Connection", EventType.BadConnection);
      }
    }
    #endregion

    #region SendAttach
    /// <summary>
    /// Passes this instance to MOM together with the PID. Halt attaches in the same way as Healthy,
    /// only 30 seconds later. Both return false when the MOM lookup in the constructor failed.
    /// </summary>
    public bool SendAttach(int PID)
    {
      if (AttachDebugAction == DebugAction.Healthy)
      {
        if (IMOM != null)
        {
          IMOM.Attach(PID, this);
          return true;
        }
        else
        {
          return false;
        }
      }
      else if (AttachDebugAction == DebugAction.Halt)
      {
        Thread.Sleep(SleepTime);  
        
        if (IMOM != null)
        {
          IMOM.Attach(PID, this);
          return true;
        }
        else
        {
          return false;
        }
      }
      else if (AttachDebugAction == DebugAction.Exception)
      {
        throw new ApplicationException("Attach Exception");
      }

      return false;
    }
    #endregion

    #region SendDetach
    /// <summary>
    /// Communications.Destroy runs in both branches. If Detach throws, Destroy is skipped and any
    /// exception is swallowed, giving false.
    /// </summary>
    public bool SendDetach(int PID)
    {
      try
      {
        if (IMOM != null)
        {
          IMOM.Detach(PID);
          PRIRETIA.ACE.LOG.Foundation.Communications.Destroy();
          return true;
        }
        else
        {
          PRIRETIA.ACE.LOG.Foundation.Communications.Destroy();
          return false;
        }
      }
      catch
      {
        return false;
      }
    }
    #endregion

    #endregion


    #region Private Methods
    /// <summary>
    /// Each setting is parsed on its own. A missing or non-integer value leaves that field at its
    /// current value without affecting the others.
    /// </summary>
    private void ReadSettings()
    {
      // ********************************************
      // MOM_Debug and CCC Debug
      //
      string[] settingsPath = { "MOM", "CCCStub" };

      try
      {
        AttachDebugAction = (DebugAction)int.Parse(PRIRETIA.ACE.LOG.Foundation.Private.Settings.ReadSetting(settingsPath, "AttachedSetting"));
      }
      catch
      {
        // do nothing
      }

      try
      {
        StartRunTimeDebugAction = (DebugAction)int.Parse(PRIRETIA.ACE.LOG.Foundation.Private.Settings.ReadSetting(settingsPath, "StartRunTimeSetting"));
      }
      catch
      {
        // do nothing
      }

      try
      {
        StartComponentDebugAction = (DebugAction)int.Parse(PRIRETIA.ACE.LOG.Foundation.Private.Settings.ReadSetting(settingsPath, "StartComponentSetting"));
      }
      catch
      {
        // do nothing
      }

      try
      {
        StopComponentDebugAction = (DebugAction)int.Parse(PRIRETIA.ACE.LOG.Foundation.Private.Settings.ReadSetting(settingsPath, "StopComponentSetting"));
      }
      catch
      {
        // do nothing
      }

      try
      {
        QuiesceDebugAction = (DebugAction)int.Parse(PRIRETIA.ACE.LOG.Foundation.Private.Settings.ReadSetting(settingsPath, "QuiesceSetting"));
      }
      catch
      {
        // do nothing
      }

      try
      {
        ExitDebugAction = (DebugAction)int.Parse(PRIRETIA.ACE.LOG.Foundation.Private.Settings.ReadSetting(settingsPath, "ExitSetting"));
      }
      catch
      {
        // do nothing
      }
    }

    /// <summary>
    /// Runs on the thread started by Quiesce, so this report arrives about 2000 ms after Quiesce
    /// has returned. The CCC0 instance reports Quiesce; any other reports Exit.
    /// </summary>
    private void SleepOnQuiesce()
    {
      Thread.Sleep(2000);
      StringDelegate del = ReportCommunication;
      if (del != null)
      {
        del("-->Quiesce Command", EventType.Info);
        if (IsCCC0_)
        {
          del("I am Quiesced", EventType.Quiesce);
        }
        else
        {
          del("I am Exiting", EventType.Exit);
        }
      }
    }

    /// <summary>
    /// Copies the names in insertion order into an array of exactly Count entries, which is empty
    /// when nothing is listed, and then clears the list.
    /// </summary>
    private string[] ComponentListToArray()
    {
      string[] list = new string[ComponentList_.Count];
      int i = 0;
      foreach (string cp in ComponentList_)
      {
        list.SetValue(cp, i);
        i++;
      }
      ComponentList_.Clear();
      return list;
    }
    #endregion

    #region Private Variables

    /// <summary>
    /// Null when the constructor's lookup or cast failed. SendAttach and SendDetach test it before
    /// use.
    /// </summary>
    IMOM IMOM;
    bool IsCCC0_;
    /// <summary>
    /// Names of the non-runtime components started since the last Quiesce. Start adds to it, Stop
    /// removes from it, and ComponentListToArray empties it.
    /// </summary>
    List<string> ComponentList_;
    #endregion
  }
  #endregion
}
