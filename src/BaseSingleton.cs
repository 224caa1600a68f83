/// <summary>
/// An empty Singleton subclass that adds no members to the base.
/// </summary>
public class BaseSingleton : Singleton<BaseSingleton>
{
}
