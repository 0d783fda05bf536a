// Stand-in for the MarkdownDeep library, which no package registry here serves: only the member
// that HelpForm calls, handing the conversion on to the Markdig package.
namespace MarkdownDeep
{
    public class Markdown
    {
        /// <summary>
        /// Turns Markdown text into an HTML fragment.
        /// </summary>
        public string Transform(string text)
        {
            return Markdig.Markdown.ToHtml(text);
        }
    }
}
