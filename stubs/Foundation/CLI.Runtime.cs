// Stand-in for the ACE CLI runtime's base of runtime plug-ins
// (PRIRETIA.ACE.CLI.Component.Runtime.Shared.Private.BaseRuntime) and the CLI handles of components
// and adapters: only the members the parts call.
using System;
using PRIRETIA.ACE.CLI.Foundation;

namespace PRIRETIA.ACE.CLI.Foundation
{
    /// <summary>Handle of a component of the runtime.</summary>
    [Serializable]
    public partial class HComponent
    {
    }

    /// <summary>Handle of an adapter of the runtime, handed to an aspect's Check.</summary>
    [Serializable]
    public partial class HAdapter
    {
    }
}

namespace PRIRETIA.ACE.CLI.Component.Runtime.Shared.Private
{
    /// <summary>Base of a runtime plug-in: its name, component and the lock of its CCAA.</summary>
    public abstract class BaseRuntime
    {
        protected readonly string Name_;
        protected readonly HComponent HComponent_;
        protected readonly object LockCCAA_;

        protected BaseRuntime(string name, HComponent hComponent, object lockCCAA)
        {
            Name_ = name;
            HComponent_ = hComponent;
            LockCCAA_ = lockCCAA;
        }

        protected abstract void DoApply();
        protected abstract void DoCancel();
        protected abstract void DoFactory();
        protected abstract SCCAA DoGet();
        protected abstract void DoPut(SCCAA sCCAA);
        protected abstract void DoRefresh();
        protected abstract void PostNotify();
        protected abstract void PreNotify();
        public abstract void Destroy();
    }
}
