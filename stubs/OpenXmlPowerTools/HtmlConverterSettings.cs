// Stand-in for OpenXmlPowerTools: HtmlConverterSettings, written from the project's callers, which
// only pass a new default instance to HtmlConverter.ConvertToHtml; it has no settings.
namespace OpenXmlPowerTools
{
    public class HtmlConverterSettings
    {
    }
}
