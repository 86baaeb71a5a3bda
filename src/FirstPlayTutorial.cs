/*
 * The tutorial of the first play; the kitchen's normal day flow waits while it is active.
 */
public class FirstPlayTutorial : Singleton<FirstPlayTutorial>
{
    public static bool Active => Me != null && Me.isActiveAndEnabled;
}
