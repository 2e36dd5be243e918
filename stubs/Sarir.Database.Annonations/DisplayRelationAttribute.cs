// Stand-in for Sarir.Database.Annonations: DisplayRelationAttribute, written from the project's
// callers; marks a foreign-key property with the navigation property to follow and the property
// of the related entity to show instead of the raw key (read in ConcurrencyField.GetDisplayValue).
using System;

namespace Sarir.Database.Annonations
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class DisplayRelationAttribute : Attribute
    {
        public DisplayRelationAttribute(string navigationProperty, string displayProperty)
        {
            NavigationProperty = navigationProperty;
            DisplayProperty = displayProperty;
        }

        public string NavigationProperty { get; }

        public string DisplayProperty { get; }
    }
}
