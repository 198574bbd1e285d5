// Stand-in for the Click4Offer event tracker: each event is recorded and written as one line.
using System;
using System.Collections.Generic;

public static class Click4OfferEventTracker
{
    public static readonly List<string> events = new List<string>();

    public static void SendEvent(string name)
    {
        events.Add(name);
        Console.WriteLine("Click4Offer: " + name);
    }
}
