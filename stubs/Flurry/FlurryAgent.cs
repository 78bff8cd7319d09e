// Stand-in for the Flurry analytics agent (replacement written for this project): prints each event.
using System;

public class FlurryAgent
{
    public static FlurryAgent Instance { get; } = new FlurryAgent();

    public void logEvent(string name)
    {
        Console.WriteLine("[flurry] " + name);
    }
}
