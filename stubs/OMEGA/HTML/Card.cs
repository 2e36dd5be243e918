// Stand-in for the OMEGA library: OMEGA.HTML.Card, written from the project's callers; one note
// of a letter (date, text, writer and attachments), as LetterExplains.xaml binds it.
using System;
using System.Collections.Generic;

namespace OMEGA.HTML
{
    public class Card
    {
        public DateTime Date { get; set; }

        public string Text { get; set; }

        public string Person { get; set; }

        public List<Attachment> Attachments { get; } = new List<Attachment>();
    }
}
