// Stand-in for NGUI's EventDelegate (replacement written for this project).

/// <summary>
/// A callback kept in a widget's event list, such as UIToggle.onChange.
/// </summary>
public class EventDelegate
{
    public delegate void Callback();

    private readonly Callback _callback;

    public EventDelegate(Callback call)
    {
        _callback = call;
    }

    public void Execute()
    {
        _callback();
    }
}
