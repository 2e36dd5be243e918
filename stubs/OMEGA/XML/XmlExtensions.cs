// Stand-in for the OMEGA library: OMEGA.XML extensions, written from the project's callers;
// collects the namespace declarations of an element and of everything under it.
using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;

namespace OMEGA.XML
{
    public static class XmlExtensions
    {
        /// <summary>
        /// Returns a namespace manager holding every prefix declared on the element or on any
        /// element under it (the outermost declaration of a prefix wins). A prefix that is not
        /// declared resolves to the empty namespace, so a lookup such as
        /// <c>(XNamespace)ns.LookupNamespace("asvg") + "svgBlip"</c> then simply finds nothing.
        /// </summary>
        public static XmlNamespaceManager GetAllNamespaces(this XElement element)
        {
            var manager = new DeclaredNamespaces(new NameTable());
            var seen = new HashSet<string>();
            foreach (var current in element.DescendantsAndSelf())
            {
                foreach (var attribute in current.Attributes())
                {
                    if (!attribute.IsNamespaceDeclaration)
                    {
                        continue;
                    }

                    // xmlns:p="..." has the name {xmlns}p; a default declaration xmlns="..." has
                    // the plain name "xmlns".
                    var prefix = attribute.Name.Namespace == XNamespace.Xmlns ? attribute.Name.LocalName : string.Empty;
                    if (prefix == "xml" || prefix == "xmlns" || !seen.Add(prefix))
                    {
                        continue;
                    }

                    manager.AddNamespace(prefix, attribute.Value);
                }
            }

            return manager;
        }

        private sealed class DeclaredNamespaces : XmlNamespaceManager
        {
            public DeclaredNamespaces(XmlNameTable nameTable)
                : base(nameTable)
            {
            }

            public override string LookupNamespace(string prefix)
            {
                return base.LookupNamespace(prefix) ?? string.Empty;
            }
        }
    }
}
