// Stand-in for the MediaWikiEngine library, which no package registry serves: only the members
// that Commonplace calls.
namespace MediaWikiEngine.Domain
{
	public class Page
	{
		public bool Exists { get; private set; }
		public string WikiMarkup { get; private set; }

		public Page (bool exists, string wikiMarkup)
		{
			Exists = exists;
			WikiMarkup = wikiMarkup;
		}
	}

	public class GetPageResult
	{
		public Page Page { get; private set; }

		public GetPageResult (Page page)
		{
			Page = page;
		}
	}
}
