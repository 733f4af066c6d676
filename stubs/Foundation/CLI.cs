// Stand-in for the ACE CLI foundation's component, caste, adapter and aspect model
// (PRIRETIA.ACE.CLI.Foundation): only the members the parts call.
// A component (the runtime) holds castes, a caste adapters, an adapter aspects. Each lives in the
// runtime as a remotable object (the I-interfaces); callers get [Serializable] snapshots of them (the
// S-types) that carry the live object. Changing a snapshot changes nothing until it is Put to its
// aspect; Apply then makes the requested values current.
// An aspect's values are features (public fields of the aspect's snapshot) each with one property
// `Control` holding Current/Requested/Default (SProperty) and, where limited, MinLimit/MaxLimit.
using System;

namespace PRIRETIA.ACE.CLI.Foundation
{
    /// <summary>Base of the serializable snapshots of components, castes, adapters and aspects.</summary>
    [Serializable]
    public abstract partial class SCCAA
    {
        /// <summary>The caste's, adapter's or aspect's name (e.g. "Graphics", "OverDrive3").</summary>
        public string Name;

        /// <summary>The full name of this one instance, e.g. "Graphics.Adapter0.OverDrive3".</summary>
        public string InstanceName;

        // The runtime's live object. Kept untyped: under Mono a remoting proxy that deserialization
        // puts into an interface-typed field fails when called until it has been cast once.
        protected object Live_;
    }

    /// <summary>How the runtime applies the requested values.</summary>
    public enum ApplyType
    {
        NotRestorable = 0,
        Restorable = 1,
        NoUser = 2
    }

    /// <summary>The language the runtime shows its users.</summary>
    [Serializable]
    public partial class Language
    {
        public string Code;
    }

    /// <summary>A component of the runtime (the runtime itself, published as "Runtime").</summary>
    public partial interface IComponent
    {
        Language Language { get; }

        /// <summary>The caste of that name; null when absent.</summary>
        SCaste GetSCaste(string casteName);

        /// <summary>Makes the requested values of every aspect current.</summary>
        void Apply(ApplyType applyType);
    }

    public partial interface ICaste
    {
        SAdapter[] GetSAdapters();
    }

    public partial interface IAdapter
    {
        /// <summary>A snapshot of the aspect of that name; null when the adapter has none.</summary>
        SAspect GetSAspect(string aspectName);
    }

    public partial interface IAspect
    {
        /// <summary>Keeps the snapshot's requested values.</summary>
        void Put(SAspect aspect);
    }

    [Serializable]
    public partial class SCaste : SCCAA
    {
        public ICaste ICaste
        {
            get { return Live_ as ICaste; }
            set { Live_ = value; }
        }
    }

    [Serializable]
    public partial class SAdapter : SCCAA
    {
        public IAdapter IAdapter
        {
            get { return Live_ as IAdapter; }
            set { Live_ = value; }
        }
    }

    [Serializable]
    public partial class SAspect : SCCAA
    {
        public IAspect IAspect
        {
            get { return Live_ as IAspect; }
            set { Live_ = value; }
        }
    }

    /// <summary>A value of a feature: what the device has, what is asked for, and the default.</summary>
    [Serializable]
    public partial class SProperty<T>
    {
        public T Current;
        public T Requested;
        public T Default;
    }

    /// <summary>A property whose requested value lies within limits.</summary>
    [Serializable]
    public partial class SLimitedProperty<T> : SProperty<T>
    {
        public T MinLimit;
        public T MaxLimit;
    }

    /// <summary>A feature of an aspect, with its one property `Control`.</summary>
    [Serializable]
    public partial class SFeature<TProperty> where TProperty : new()
    {
        public TProperty Control = new TProperty();
    }
}
