// Stand-in for the OMEGA library: OMEGA.HTML.Attachment, written from the project's callers; one
// attachment of a Card, shown as a button whose content is Title and whose parameter is Id.
namespace OMEGA.HTML
{
    public class Attachment
    {
        public int Id { get; set; }

        public string Title { get; set; }
    }
}
