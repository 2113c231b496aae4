// Stand-in for uSequencer's event attributes (menu path and friendly name); they carry nothing at run time.
using System;

[AttributeUsage(AttributeTargets.Class)]
public class USequencerEventAttribute : Attribute
{
    public USequencerEventAttribute(string eventPath)
    {
    }
}

[AttributeUsage(AttributeTargets.Class)]
public class USequencerFriendlyNameAttribute : Attribute
{
    public USequencerFriendlyNameAttribute(string friendlyName)
    {
    }
}
