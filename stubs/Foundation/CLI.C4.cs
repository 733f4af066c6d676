// Stand-in for the parts of the ACE CLI foundation (PRIRETIA.ACE.CLI.Foundation and its .Private
// namespace) that the C4 bridge and the runtime's ICOM use: the value-event handler NotifyCCAA, the
// caste list (XCastesBase, XCasteBase, HCaste) and CCAAXmlBuilder, which writes a caste, its adapters,
// their aspects, features and properties with their values as plain XML.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Xml;

namespace PRIRETIA.ACE.CLI.Foundation
{
    /// <summary>Handler of a value event: gets the snapshot of the caste, adapter or aspect it subscribed to.</summary>
    public delegate void NotifyCCAA(SCCAA sccaa);

    public partial class SCaste
    {
        /// <summary>The adapters, filled in the full data of the runtime's caste list.</summary>
        public SAdapter[] SAdapters;
    }

    public partial class SAdapter
    {
        /// <summary>The aspects, filled in the full data of the runtime's caste list.</summary>
        public SAspect[] SAspects;
    }

    /// <summary>The runtime's castes with all their adapters and aspects.</summary>
    [Serializable]
    public partial class XCastesBase
    {
        readonly List<XCasteBase> Castes_ = new List<XCasteBase>();

        public XCastesBase(IEnumerable<SCaste> castes)
        {
            foreach (SCaste caste in castes)
            {
                XCasteBase xCaste = new XCasteBase();
                xCaste.RefCaste = new HCaste();
                xCaste.RefCaste.SCaste = caste;
                Castes_.Add(xCaste);
            }
        }

        public int Count
        {
            get { return Castes_.Count; }
        }

        public XCasteBase Get(int index)
        {
            return Castes_[index];
        }
    }

    [Serializable]
    public partial class XCasteBase
    {
        public HCaste RefCaste;
    }

    /// <summary>Handle of a caste.</summary>
    [Serializable]
    public partial class HCaste
    {
        public SCaste SCaste;
    }
}

namespace PRIRETIA.ACE.CLI.Foundation.Private
{
    /// <summary>Which adapters' aspects a profile takes.</summary>
    public enum ProfileControllingOptions
    {
        AspectsFromAll
    }

    /// <summary>Writes castes, adapters and aspects with every property's values as XML elements.</summary>
    public partial class CCAAXmlBuilder
    {
        public enum IncludedValues
        {
            All
        }

        /// <summary>The switches the callers pass select nothing more in this plain XML.</summary>
        public CCAAXmlBuilder(ProfileControllingOptions options, IncludedValues values, params bool[] switches)
        {
        }

        public string BuildCasteXmlString(SCaste caste)
        {
            return Build(writer => WriteCaste(writer, caste));
        }

        public string BuildAdapterXmlString(SAdapter adapter)
        {
            return Build(writer => WriteAdapter(writer, adapter));
        }

        public string BuildAspectXmlString(SAspect aspect)
        {
            return Build(writer => WriteAspect(writer, aspect));
        }

        /// <summary>A value as text: invariant culture; a structure as its fields "Name=Value;...".</summary>
        public static string FormatValue(object value)
        {
            if (value == null || value is IConvertible)
            {
                return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
            List<string> fields = new List<string>();
            foreach (FieldInfo field in value.GetType().GetFields())
            {
                fields.Add(field.Name + "=" + FormatValue(field.GetValue(value)));
            }
            return string.Join(";", fields.ToArray());
        }

        /// <summary>The features of an aspect snapshot: its public fields of type SFeature.</summary>
        public static IEnumerable<FieldInfo> Features(SAspect aspect)
        {
            foreach (FieldInfo field in aspect.GetType().GetFields())
            {
                if (field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(SFeature<>))
                {
                    yield return field;
                }
            }
        }

        static string Build(Action<XmlWriter> write)
        {
            StringBuilder xml = new StringBuilder();
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.OmitXmlDeclaration = true;
            settings.ConformanceLevel = ConformanceLevel.Fragment;
            using (XmlWriter writer = XmlWriter.Create(xml, settings))
            {
                write(writer);
            }
            return xml.ToString();
        }

        static void WriteStart(XmlWriter writer, string element, SCCAA sccaa)
        {
            writer.WriteStartElement(element);
            writer.WriteAttributeString("name", sccaa.Name);
            writer.WriteAttributeString("instance", sccaa.InstanceName);
        }

        static void WriteCaste(XmlWriter writer, SCaste caste)
        {
            WriteStart(writer, "caste", caste);
            foreach (SAdapter adapter in caste.SAdapters)
            {
                WriteAdapter(writer, adapter);
            }
            writer.WriteEndElement();
        }

        static void WriteAdapter(XmlWriter writer, SAdapter adapter)
        {
            WriteStart(writer, "adapter", adapter);
            foreach (SAspect aspect in adapter.SAspects)
            {
                WriteAspect(writer, aspect);
            }
            writer.WriteEndElement();
        }

        static void WriteAspect(XmlWriter writer, SAspect aspect)
        {
            WriteStart(writer, "aspect", aspect);
            foreach (FieldInfo feature in Features(aspect))
            {
                writer.WriteStartElement("feature");
                writer.WriteAttributeString("name", feature.Name);
                object featureValue = feature.GetValue(aspect);
                foreach (FieldInfo property in feature.FieldType.GetFields())
                {
                    writer.WriteStartElement("property");
                    writer.WriteAttributeString("name", property.Name);
                    object propertyValue = property.GetValue(featureValue);
                    foreach (string value in new[] { "Current", "Requested", "Default" })
                    {
                        writer.WriteAttributeString(value.ToLowerInvariant(), FormatValue(property.FieldType.GetField(value).GetValue(propertyValue)));
                    }
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }
    }
}
