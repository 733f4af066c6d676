/*
 * Defines a runtime aspect for tests whose lifecycle overrides all do nothing. A static Check
 * entry point creates one sink manager on demand, which every instance then shares.
 */
using PRIRETIA.ACE.AEM.Test;
using PRIRETIA.ACE.CLI.Component.Runtime.Shared.Private;
using PRIRETIA.ACE.CLI.Foundation;

namespace PRIRETIA.ACE.TestSinkAspect
{
    public class AemTestAspect : BaseRuntime
    {
        //--------SINK MANAGER-----------
        private static AemTestSinkManager SinkManager_;

        /// <summary>
        /// Creates the sink manager only on the first call. Later calls keep the existing one, so
        /// repeated checks never replace it.
        /// </summary>
        public static void Check(HAdapter adapter, string aspectFilter)
        {
            if (SinkManager_ == null)
            {
                SinkManager_ = new AemTestSinkManager();
            }
        }
        //--------SINK MANAGER-----------

        public AemTestAspect(string name, HComponent hComponent, object lockCCAA) : base(name, hComponent, lockCCAA)
        {
        }

        protected override void DoApply()
        {
        }

        protected override void DoCancel()
        {
        }

        protected override void DoFactory()
        {
        }

        protected override SCCAA DoGet()
        {
            // Always yields null rather than an SCCAA value.
            return null;
        }

        protected override void DoPut(SCCAA sCCAA)
        {
        }

        protected override void DoRefresh()
        {
        }

        protected override void PostNotify()
        {
        }

        protected override void PreNotify()
        {
        }

        public override void Destroy()
        {
        }
    }
}
