/// <summary>
/// Player state contract: PlayerStateManager calls EnterState on each switch, UpdateState every
/// frame.
/// </summary>
public abstract class PlayerBaseState
{
    public abstract void EnterState(PlayerStateManager player);

    public abstract void UpdateState(PlayerStateManager player);

    public abstract void OnCollisionEnter(PlayerStateManager player);
}
