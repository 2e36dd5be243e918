// Stand-in for FirstFloor ModernUI, written from the project's callers: maps the XML namespace
// the project's XAML uses (prefixes mui, controls, vm) to the controls namespace.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://firstfloorsoftware.com/ModernUI", "FirstFloor.ModernUI.Windows.Controls")]
