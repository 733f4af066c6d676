// Stand-in for the CCC runtime's live castes, adapters and aspects: the remotable objects behind the
// snapshots of PRIRETIA.ACE.CLI.Foundation. Each hands out fresh snapshots that carry it.
using System.Collections.Generic;
using PRIRETIA.ACE.CLI.Foundation;
using PRIRETIA.ACE.LOG.Foundation;

namespace PRIRETIA.ACE.CCC
{
    public partial class Caste : MBRO, ICaste
    {
        public readonly string Name;
        public readonly List<Adapter> Adapters = new List<Adapter>();

        public Caste(string name)
        {
            Name = name;
        }

        public SCaste GetSCaste()
        {
            SCaste caste = new SCaste();
            caste.Name = caste.InstanceName = Name;
            caste.ICaste = this;
            return caste;
        }

        public SAdapter[] GetSAdapters()
        {
            return Adapters.ConvertAll(adapter => adapter.GetSAdapter()).ToArray();
        }
    }

    public partial class Adapter : MBRO, IAdapter
    {
        public readonly string Name;
        public readonly string InstanceName;
        public readonly List<Aspect> Aspects = new List<Aspect>();

        public Adapter(Caste caste, string name)
        {
            Name = name;
            InstanceName = caste.Name + "." + name;
            caste.Adapters.Add(this);
        }

        public SAdapter GetSAdapter()
        {
            SAdapter adapter = new SAdapter();
            adapter.Name = Name;
            adapter.InstanceName = InstanceName;
            adapter.IAdapter = this;
            return adapter;
        }

        public SAspect GetSAspect(string aspectName)
        {
            Aspect aspect = Aspects.Find(candidate => candidate.Name == aspectName);
            return aspect == null ? null : aspect.GetSAspect();
        }
    }

    public abstract partial class Aspect : MBRO, IAspect
    {
        public readonly string Name;
        public readonly string InstanceName;

        protected Aspect(Adapter adapter, string name)
        {
            Name = name;
            InstanceName = adapter.InstanceName + "." + name;
            adapter.Aspects.Add(this);
        }

        public SAspect GetSAspect()
        {
            lock (this)
            {
                SAspect aspect = Snapshot();
                aspect.Name = Name;
                aspect.InstanceName = InstanceName;
                aspect.IAspect = this;
                return aspect;
            }
        }

        public void Put(SAspect aspect)
        {
            lock (this)
            {
                Keep(aspect);
            }
        }

        /// <summary>Makes the requested values current.</summary>
        public void Apply()
        {
            lock (this)
            {
                ApplyRequested();
            }
        }

        /// <summary>A new snapshot: current values, limits and defaults from the device, the kept requested values.</summary>
        protected abstract SAspect Snapshot();

        /// <summary>Keeps the snapshot's requested values.</summary>
        protected abstract void Keep(SAspect aspect);

        protected abstract void ApplyRequested();
    }
}
