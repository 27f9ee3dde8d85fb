/*
 * Tests two model helpers: NavHelper, against a navigation manager that records forced loads
 * instead of leaving the app, and the ToTitleCase string extension, including empty and null
 * input.
 */
using GalaSoft.Web.Client.Model;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging.Abstractions;
using Xunit;

namespace GalaSoft.Web.Client.Tests
{
    public class ModelTests
    {
        [Fact]
        public void NavHelperForcesReloadOnWholePathMatchOnlyUntilDisposed()
        {
            var nav = new BrowserNavigationManager();
            // The test passes a null pattern and expects the helper to keep working. The first
            // pattern matches only part of "/videos/all/latest", which is why that path must not
            // trigger a reload.
            var helper = new NavHelper(nav, new List<string> { @"\/videos\/?", @"\/videos\/all\/\d{4}\/?$", null }, NullLogger.Instance);

            // This path matches the second pattern as a whole (four digits, optional slash, end),
            // so it is the only expected reload.
            nav.NavigateTo("/videos/all/2019");
            nav.NavigateTo("/videos/all/latest");
            // Navigations after Dispose are expected to cause no reload, even for a matching path
            // like "/videos/all/2018".
            helper.Dispose();
            nav.NavigateTo("/videos/all/2018");

            Assert.Equal(new[] { "http://localhost/videos/all/2019" }, nav.Reloads);
        }

        [Theory]
        [InlineData("presentations", "Presentations")]
        [InlineData("", "")]
        [InlineData(null, "")]
        public void ToTitleCaseUpperCasesTheFirstLetter(string word, string expected)
        {
            // A null word is expected to give "" rather than throw, since an extension method can
            // be called on null.
            Assert.Equal(expected, word.ToTitleCase());
        }

        /// <summary>
        /// Navigates as the browser does: a forced load leaves the app and raises no LocationChanged.
        /// </summary>
        private class BrowserNavigationManager : NavigationManager
        {
            public readonly List<string> Reloads = new();

            public BrowserNavigationManager()
            {
                Initialize("http://localhost/", "http://localhost/");
            }

            protected override void NavigateToCore(string uri, NavigationOptions options)
            {
                if (options.ForceLoad)
                {
                    Reloads.Add(uri);
                    return;
                }

                // The Uri is updated before notifying, so LocationChanged handlers read the new
                // location.
                Uri = ToAbsoluteUri(uri).ToString();
                NotifyLocationChanged(false);
            }
        }
    }
}
