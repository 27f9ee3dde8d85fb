/*
 * Renders the whole App through its router at a given path, with the site's content served from
 * the map in SiteContext. Each test first seeds the content it needs, then opens a path and waits
 * for the asynchronously fetched fragments to appear. After that it checks the markup, the footer
 * and the JavaScript interop calls.
 */
using Bunit;
using Xunit;

namespace GalaSoft.Web.Client.Tests
{
    public class PagesTests : SiteContext
    {
        [Fact]
        public void SectionPageShowsItsFragmentsAndTitleCasedFooter()
        {
            AddSection("presentations");

            // Opening only adds the five section fragments written by AddSection, e.g.
            // "<p>presentations intro</p>".
            var cut = Open("/presentations");

            // The fragments arrive through asynchronous HTTP calls, so the assertion is retried
            // until every one is in the markup.
            cut.WaitForAssertion(() =>
            {
                foreach (var name in new[] { "intro", "years", "most-recent", "intro-wherenext", "wherenext" })
                {
                    Assert.Contains($"<p>presentations {name}</p>", cut.Markup);
                }
            });
            Assert.Equal("Presentations", cut.Find("footer .status-message").TextContent);
        }

        [Fact]
        public void WhereNextOfNothingHidesTheWhereNextBlock()
        {
            AddSection("presentations");
            // A where-next fragment with only whitespace and an HTML comment is expected to hide
            // the where-next blocks, the intro one included. Only one publications-list element
            // may remain.
            Content["/content/presentations/misc/wherenext.html"] = " <!--nothing--> ";

            var cut = Open("/presentations");

            cut.WaitForAssertion(() => Assert.Contains("presentations most-recent", cut.Markup));
            Assert.DoesNotContain("intro-wherenext", cut.Markup);
            Assert.Single(cut.FindAll("publications-list"));
        }

        [Fact]
        public void Sl2uShowsTheArticlesSection()
        {
            AddSection("articles");

            // The /sl2u path is expected to render the articles section, footer title included.
            var cut = Open("/sl2u");

            cut.WaitForAssertion(() => Assert.Contains("articles intro", cut.Markup));
            Assert.Equal("Articles", cut.Find("footer .status-message").TextContent);
        }

        [Fact]
        public void YearPageShowsThatYearsList()
        {
            AddSection("podcasts");
            // A year page reads "/content/{section}/{year}/{year}.html" and is expected to replace
            // the most-recent list.
            Content["/content/podcasts/2018/2018.html"] = "<p>podcasts of 2018</p>";

            var cut = Open("/podcasts/all/2018");

            cut.WaitForAssertion(() => Assert.Contains("podcasts of 2018", cut.Markup));
            Assert.DoesNotContain("podcasts most-recent", cut.Markup);
        }

        [Theory]
        [InlineData("videos", "/videos/all")]
        [InlineData("presentations", "/presentations/all")]
        [InlineData("presentations", "/presentations/all/")]
        public void AllWithNoYearShowsTheConfiguredYearsList(string section, string path)
        {
            AddSection(section);
            // Only the 2019 file is seeded, so "/all" with or without a trailing slash must pick
            // 2019 from appsettings.json for both sections.
            Content[$"/content/{section}/2019/2019.html"] = $"<p>{section} of 2019</p>";

            var cut = Open(path);

            cut.WaitForAssertion(() => Assert.Contains($"{section} of 2019", cut.Markup));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void MissingIntroShowsTheNotFoundPage(bool answeredWithIndexPage)
        {
            AddSection("presentations");
            // With the fragment removed, the content handler answers 404.
            Content.Remove("/content/presentations/misc/intro.html");
            if (answeredWithIndexPage)
            {
                // A host that answers every path with the app's own index page.
                Content["/content/presentations/misc/intro.html"] = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "index.html"));
            }

            var cut = Open("/presentations");

            cut.WaitForAssertion(() => Assert.Contains(NotFound, cut.Markup));
            Assert.DoesNotContain("presentations years", cut.Markup);
        }

        [Theory]
        [InlineData("/presentations/2019001", "<p>details of 2019001</p>")]
        [InlineData("/presentations/201", NotFound)]
        public void DetailsShowThePublicationOfItsYear(string path, string expected)
        {
            // The year folder comes from the first four digits: "2019001" is looked up under
            // "2019". "201" is too short for a publication and is expected to show the not-found
            // text.
            Content["/content/presentations/2019/2019001.html"] = "<p>details of 2019001</p>";

            var cut = Open(path);

            cut.WaitForAssertion(() => Assert.Contains(expected, cut.Find("article").InnerHtml));
        }

        [Fact]
        public void SidebarShowsBothFragmentsAndItsButtonTogglesIt()
        {
            Content["/content/posts/misc/sidebar.html"] = "<p>latest posts</p>";
            // The sidebar is expected to fetch one fragment from posts and one from presentations.
            Content["/content/presentations/misc/sidebar.html"] = "<p>latest shows</p>";

            var cut = Open("/presentations/2019001");

            cut.WaitForAssertion(() => Assert.Contains("latest shows", cut.Find("sidebar").InnerHtml));
            Assert.Contains("latest posts", cut.Find("sidebar").InnerHtml);

            cut.Find("#side-sidebar-button").Click();
            // Loose JS mode lets this call succeed without any setup, so the test only checks that
            // the call was made.
            JSInterop.VerifyInvoke("layout.toggleSidebar");
        }

        [Fact]
        public void AfterRenderThePageSetsItsTitleThenChecksSidebarAndHighlights()
        {
            AddSection("presentations");

            var cut = Open("/presentations");

            cut.WaitForAssertion(() => Assert.Contains("presentations intro", cut.Markup));
            var calls = JSInterop.Invocations.Select(i => i.Identifier).ToList();
            // The title is set first after render, then the sidebar check and the syntax
            // highlighting follow, in that order.
            Assert.Equal(new[] { "branding.setTitle", "layout.checkSidebar", "syntax.highlight" }, calls.Take(3));
            // The last title call ends with the title-cased section name.
            Assert.EndsWith(": Presentations", (string)JSInterop.Invocations.Last(i => i.Identifier == "branding.setTitle").Arguments[0]);
        }

        [Fact]
        public void UtilitiesShowsItsHeading()
        {
            var cut = Open("/utilities");

            // This page needs no fetched content, so it is checked without waiting.
            Assert.Equal("Utilities", cut.Find("h3").TextContent);
        }
    }
}
