// Stand-in for the Windows Phone launchers in Microsoft.Phone.Tasks, which cannot be had off
// the phone. It is not the real library: it has only the members the game calls. Show() opens
// nothing; it prints to the console what the phone would open, with the task's fields.

using System;

namespace Microsoft.Phone.Tasks
{
    public class WebBrowserTask
    {
        public Uri Uri { get; set; }

        public void Show()
        {
            Console.WriteLine("WebBrowserTask: " + Uri);
        }
    }

    public class EmailComposeTask
    {
        public string To { get; set; }

        public string Subject { get; set; }

        public void Show()
        {
            Console.WriteLine("EmailComposeTask: to " + To + ", subject \"" + Subject + "\"");
        }
    }

    public class MarketplaceSearchTask
    {
        public string SearchTerms { get; set; }

        public void Show()
        {
            Console.WriteLine("MarketplaceSearchTask: \"" + SearchTerms + "\"");
        }
    }

    public class MarketplaceReviewTask
    {
        public void Show()
        {
            Console.WriteLine("MarketplaceReviewTask: this game's review page");
        }
    }

    public class MarketplaceDetailTask
    {
        public string ContentIdentifier { get; set; }

        public void Show()
        {
            Console.WriteLine("MarketplaceDetailTask: " + ContentIdentifier);
        }
    }

    public class ShareLinkTask
    {
        public string Title { get; set; }

        public Uri LinkUri { get; set; }

        public string Message { get; set; }

        public void Show()
        {
            Console.WriteLine("ShareLinkTask: \"" + Title + "\" " + LinkUri + " \"" + Message + "\"");
        }
    }
}
