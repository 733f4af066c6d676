// Stand-in for the CCC runtime component published as "Runtime": the component that holds the
// castes (here the graphics caste with its stand-in adapter) and applies their requested values.
using System.Collections.Generic;
using System.Globalization;
using PRIRETIA.ACE.CLI.Foundation;
using PRIRETIA.ACE.CLI.Caste.Graphics.Shared;
using PRIRETIA.ACE.LOG.Foundation;

namespace PRIRETIA.ACE.CCC
{
    public partial class Runtime : MBRO, IComponent
    {
        /// <summary>The castes by name.</summary>
        public readonly Dictionary<string, Caste> Castes = new Dictionary<string, Caste>
        {
            { SGraphicsCaste.CasteName, GraphicsCaste.Create() }
        };

        /// <summary>The runtime's own user-interface language.</summary>
        public Language Language
        {
            get
            {
                Language language = new Language();
                language.Code = CultureInfo.CurrentUICulture.Name;
                return language;
            }
        }

        public SCaste GetSCaste(string casteName)
        {
            Caste caste;
            return Castes.TryGetValue(casteName, out caste) ? caste.GetSCaste() : null;
        }

        public void Apply(ApplyType applyType)
        {
            foreach (Aspect aspect in Aspects())
            {
                aspect.Apply();
            }
        }

        /// <summary>Every aspect of every adapter of every caste.</summary>
        IEnumerable<Aspect> Aspects()
        {
            foreach (Caste caste in Castes.Values)
            {
                foreach (Adapter adapter in caste.Adapters)
                {
                    foreach (Aspect aspect in adapter.Aspects)
                    {
                        yield return aspect;
                    }
                }
            }
        }
    }
}
