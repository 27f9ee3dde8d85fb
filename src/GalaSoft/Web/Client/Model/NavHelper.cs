/*
 * Watches client-side navigation and forces a full page load when the new path matches one of the
 * given patterns. The constructor compiles the patterns and subscribes to the NavigationManager's
 * location changes. Each change runs NavLocationChanged until Dispose unsubscribes.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Routing;
using System.Text.RegularExpressions;

namespace GalaSoft.Web.Client.Model
{
    public class NavHelper : IDisposable
    {
        #region Constructors

        public NavHelper(NavigationManager nav, IList<string> paths, ILogger log)
        {
            this._log = log;
            this._log.LogInformation("-> NavHelper");

            if (paths == null)
            {
                throw new ArgumentNullException("paths");
            }

            if (nav == null)
            {
                throw new ArgumentNullException("nav");
            }

            this._nav = nav;
            this._nav.LocationChanged += NavLocationChanged;

            // Null entries are dropped, and the patterns are lowercased to line up with the
            // lowercased paths they are tested against.
            this._paths = paths.Where(p => p != null).
                                Select(p => new Regex(p.ToLower())).
                                ToList();

            this._log.LogInformation("NavHelper ->");
        }

        #endregion // Constructors

        #region Methods

        public void Dispose()
        {
            // After this, location changes no longer trigger reloads.
            this._nav.LocationChanged -= NavLocationChanged;
        }

        public void NavLocationChanged(object sender, LocationChangedEventArgs e)
        {
            var uri = new Uri(e.Location);
            var uriPath = uri.AbsolutePath.ToLower();

            this._log.LogDebug("HIGHLIGHT--Testing for " + uriPath);

            for (var i = 0; i < this._paths.Count; i++)
            {
                this._log.LogDebug(this._paths[i].ToString());
                // Only a match covering the whole path counts: "/docs" tested against "/docs/a"
                // matches "/docs", which is not equal, so nothing happens.
                if (this._paths[i].Match(uriPath).Value == uriPath)
                {
                    this._log.LogTrace("is match");
                    // Passing true as forceLoad skips the client router and loads the page from
                    // the server. The break means only the first matching pattern acts.
                    this._nav.NavigateTo(e.Location, true);

                    break;
                }
            }
        }

        #endregion // Methods

        #region Fields

        private IList<Regex> _paths;
        private NavigationManager _nav;
        private ILogger _log;

        #endregion Fields
    }
}
