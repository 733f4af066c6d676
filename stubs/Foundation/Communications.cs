// Stand-in for the ACE foundation's communication layer (PRIRETIA.ACE.LOG.Foundation), written from
// its callers: real .NET Remoting over IPC. Each initialized process serves a Services object at
// ipc://ACE.IPC.<pid>/Communications that hands out the objects the process published by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Serialization.Formatters;
using PRIRETIA.ACE.LOG.Foundation.Implementation.Private;

namespace PRIRETIA.ACE.LOG.Foundation
{
    /// <summary>An object that can be published and reached from other processes.</summary>
    public interface IMBRO
    {
    }

    /// <summary>A remotable object that lives until its process ends.</summary>
    public class MBRO : MarshalByRefObject, IMBRO
    {
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }

    public static class Communications
    {
        static readonly object Lock_ = new object();
        static IpcChannel Channel_;
        static Services Services_;

        internal static readonly Dictionary<string, IMBRO> Published = new Dictionary<string, IMBRO>();

        /// <summary>Opens this process's IPC port and serves its Services object there.</summary>
        public static void Initialize(bool debug, string name)
        {
            lock (Lock_)
            {
                if (Channel_ != null)
                {
                    return;
                }
                Hashtable properties = new Hashtable();
                properties["portName"] = "ACE.IPC." + Process.GetCurrentProcess().Id;
                properties["authorizedGroup"] = "Everyone";
                BinaryServerFormatterSinkProvider server = new BinaryServerFormatterSinkProvider();
                server.TypeFilterLevel = TypeFilterLevel.Full;
                Channel_ = new IpcChannel(properties, new BinaryClientFormatterSinkProvider(), server);
                ChannelServices.RegisterChannel(Channel_, false);
                Services_ = new Services();
                RemotingServices.Marshal(Services_, "Communications");
            }
        }

        /// <summary>Names an object of this process so that other processes can connect to it.</summary>
        public static void PublishObject(IMBRO theObject, string name)
        {
            lock (Published)
            {
                Published[name] = theObject;
            }
        }

        /// <summary>This process's object of that name, else the first other process's, else null.</summary>
        public static IMBRO ConnectToObject(string name)
        {
            lock (Published)
            {
                if (Published.ContainsKey(name))
                {
                    return Published[name];
                }
            }
            int self = Process.GetCurrentProcess().Id;
            foreach (Process process in Process.GetProcesses())
            {
                int pid = process.Id;
                process.Close();
                if (pid == self || !System.IO.File.Exists(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ACE.IPC." + pid)))
                {
                    continue;
                }
                try
                {
                    IServices services = (IServices)Activator.GetObject(typeof(IServices), "ipc://ACE.IPC." + pid + "/Communications");
                    IMBRO theObject = services.GetObjectRef(name);
                    if (theObject != null)
                    {
                        return theObject;
                    }
                }
                catch (Exception)
                {
                    // nobody serves that port any more
                }
            }
            return null;
        }

        /// <summary>Withdraws the published objects and closes the IPC port.</summary>
        public static void Destroy()
        {
            lock (Lock_)
            {
                lock (Published)
                {
                    Published.Clear();
                }
                if (Channel_ != null)
                {
                    RemotingServices.Disconnect(Services_);
                    ChannelServices.UnregisterChannel(Channel_);
                    Channel_ = null;
                    Services_ = null;
                }
            }
        }
    }
}

namespace PRIRETIA.ACE.LOG.Foundation.Implementation.Private
{
    public interface IServices
    {
        IMBRO GetObjectRef(string name);
    }

    /// <summary>What a process serves at ipc://ACE.IPC.&lt;pid&gt;/Communications.</summary>
    public class Services : MBRO, IServices
    {
        public IMBRO GetObjectRef(string name)
        {
            lock (Communications.Published)
            {
                IMBRO theObject;
                Communications.Published.TryGetValue(name, out theObject);
                return theObject;
            }
        }
    }
}
