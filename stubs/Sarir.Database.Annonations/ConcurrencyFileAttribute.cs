// Stand-in for Sarir.Database.Annonations: ConcurrencyFileAttribute, written from the project's
// callers; marks a byte[] property as a file and tells its extension, either a fixed one
// (StaticExtension) or the name of a property holding a file name (ExtensionProperty), as read in
// ConcurrencyField.GetExtension.
using System;

namespace Sarir.Database.Annonations
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class ConcurrencyFileAttribute : Attribute
    {
        /// <summary>
        /// With <paramref name="isProperty"/> false, <paramref name="value"/> is the extension
        /// itself (e.g. ".docx"); with true, it names the property holding the file name.
        /// </summary>
        public ConcurrencyFileAttribute(string value, bool isProperty)
        {
            if (isProperty)
            {
                ExtensionProperty = value;
            }
            else
            {
                StaticExtension = value;
            }
        }

        public string StaticExtension { get; }

        public string ExtensionProperty { get; }
    }
}
