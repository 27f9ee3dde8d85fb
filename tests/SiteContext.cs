/*
 * Provides the services Program.cs registers, for bUnit tests: an HttpClient whose handler answers
 * from the Content dictionary, and configuration read from the appsettings.json copied next to the
 * tests. The handler holds the same dictionary, so entries added or removed by a test before Open
 * are what the page fetches. Open navigates first and renders the router after that.
 */
using System.Net;
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace GalaSoft.Web.Client.Tests
{
    /// <summary>
    /// The services as Program.cs registers them, with the site's /content/ answered from a map.
    /// </summary>
    public abstract class SiteContext : BunitContext
    {
        protected const string NotFound = "<p>page not found</p>";

        /// <summary>
        /// Keys are request paths without host or query, e.g. "/content/404.html".
        /// </summary>
        protected readonly Dictionary<string, string> Content = new() { ["/content/404.html"] = NotFound };

        protected SiteContext()
        {
            // In loose mode, JS calls that were not set up return defaults instead of failing,
            // which every page render relies on.
            JSInterop.Mode = JSRuntimeMode.Loose;
            Services.AddScoped(sp => new HttpClient(new ContentHandler(Content)) { BaseAddress = new Uri("http://localhost/") });
            Services.AddSingleton<IConfiguration>(new ConfigurationBuilder()
                .AddJsonFile(Path.Combine(AppContext.BaseDirectory, "appsettings.json"))
                .Build());
        }

        protected void AddSection(string section)
        {
            // Seeds all five fragments a section page fetches, each holding "<p>{section}
            // {name}</p>".
            foreach (var name in new[] { "intro", "years", "most-recent", "wherenext", "intro-wherenext" })
            {
                Content[$"/content/{section}/misc/{name}.html"] = $"<p>{section} {name}</p>";
            }
        }

        /// <summary>
        /// Renders the app's router at the path, as the browser would open it.
        /// </summary>
        protected IRenderedComponent<App> Open(string path)
        {
            // Navigating before rendering makes the router start at this path rather than at the
            // root.
            Services.GetRequiredService<NavigationManager>().NavigateTo(path);
            return Render<App>();
        }

        private class ContentHandler(Dictionary<string, string> content) : HttpMessageHandler
        {
            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                return Task.FromResult(content.TryGetValue(request.RequestUri.AbsolutePath, out var html)
                    ? new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(html) }
                    : new HttpResponseMessage(HttpStatusCode.NotFound));
            }
        }
    }
}
