using System.Xml.Serialization;

namespace Quarovan.WTIStability.Data.Geo
{
    /// <summary>
    /// Phreatic line of a waternet; it is its own head line.
    /// </summary>
    public class PhreaticLine : HeadLine
    {
        /// <summary>
        /// The waternet this line is the phreatic line of; set by Waternet.PhreaticLine.
        /// </summary>
        [XmlIgnore]
        public Waternet Waternet { get; set; }
    }
}
