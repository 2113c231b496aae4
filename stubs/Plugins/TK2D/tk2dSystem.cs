// Stand-in for 2D Toolkit's tk2dSystem: only the chosen asset platform.
public class tk2dSystem
{
    public static string CurrentPlatform { get; set; }
}
