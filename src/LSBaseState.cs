/*
 * Light spell state contract: EnterState runs on each switch, UpdateState each frame.
 */
using UnityEngine;

public abstract class LSBaseState
{
    public abstract void EnterState(LPStateManager light);

    public abstract void UpdateState(LPStateManager light);

    public abstract void OnCollisionEnter(LPStateManager light);
}
