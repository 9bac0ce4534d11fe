using System;
using UnityEngine;

namespace MMT
{
    /// <summary>
    /// Create a drawer attribute to display streamingAssetsLink in
    /// inspectors, including file selection popup.
    /// </summary>
    public class StreamingAssetsLinkAttribute : PropertyAttribute
    {
        /// <summary>
        /// Both values are set only here; the private setters keep them fixed afterwards.
        /// </summary>
        public StreamingAssetsLinkAttribute(Type a_type, string a_label)
        {
            LinkType = a_type;
            Label = a_label;
        }

        public Type LinkType { get; private set; }
        public string Label { get; private set; }
    }
}
