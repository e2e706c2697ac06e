// Stand-in for the native share plugin: prints what would be shared.
using System;

public static class SocialNetworks
{
    public static void ShareURL(string subject, string url)
    {
        Console.WriteLine("Share: " + subject + " " + url);
    }
}
