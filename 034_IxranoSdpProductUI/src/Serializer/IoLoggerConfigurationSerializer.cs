using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Ixrano.Sdp.Product.UI.Serializer
{
    [Serializable]
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    [DesignerCategory("code")]
    [GeneratedCode("xsd", "2.0.50727.3038")]
    [DebuggerStepThrough]
    public class IoLoggerConfigurationSerializer
    {
        [XmlElement("CanIoPair")]
        public List<CanIoPair> CanIoPair { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true)]
    [GeneratedCode("xsd", "2.0.50727.3038")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class CanIoPair
    {
        public string ServerAddress;
        public string IoName;
    }
}
