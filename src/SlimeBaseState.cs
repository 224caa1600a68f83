/// <summary>
/// Abstract base class for slime states.
/// </summary>
public abstract class SlimeBaseState
{
    /// <summary>
    /// Each call receives the owning manager so a state can switch states and start coroutines.
    /// </summary>
    public abstract void EnterState(SlimeStateManager slime);
    public abstract void UpdateState(SlimeStateManager slime);
    public abstract void OnCollisionEnter(SlimeStateManager slime);
}
