/*
 * Base contract for firefly states: enter, per-frame update and collision hooks, each given the
 * owning manager.
 */
using UnityEngine;

public abstract class BFFBaseState
{
    public abstract void EnterState(BFFStateManager firefly);
    public abstract void UpdateState(BFFStateManager firefly);
    public abstract void OnCollisionEnter(BFFStateManager firefly);

}
