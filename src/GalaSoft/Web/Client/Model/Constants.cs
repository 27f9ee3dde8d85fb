/*
 * Compile-time constants for a version string and the path of the not-found page.
 */
namespace GalaSoft.Web.Client.Model
{
    public static class Constants
    {
        public const string Version = "1.0.0.9992";
        public const string NotFoundUrl = "/content/404.html";
    }
}
