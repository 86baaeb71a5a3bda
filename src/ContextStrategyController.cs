/*
 * Decides what a click on a kitchen object does with what the player holds. With empty hands the
 * clicked movable is picked up.
 */
using UnityEngine;

public class ContextStrategyController : Singleton<ContextStrategyController>
{
    /// <summary>Set while the player chooses an action from the context menu.</summary>
    public bool IsCurrentContextMode { get; set; }

    /// <summary>The relation between the held thing and the target that runs now, if any.</summary>
    public ContextRelation CurrentContextRelation { get; set; }

    /// <summary>
    /// Whether some action joins the held thing and the target; those not named are what the player
    /// holds and what the player points at.
    /// </summary>
    public bool IsAvailableContext(ContextObjectData source, ContextObjectData target, GameObject where)
    {
        source = source ?? Player.Me.ActiveMovable?.gameObject.GetComponent<ContextObjectData>();
        target = target ?? Game.KitchenServices.KitchenInput.CurrentHovered?.GetComponent<ContextObjectData>();
        return source != null && target != null;
    }

    public void Execute(ContextObjectData source, ContextObjectData target)
    {
        if (source == null && target != null && Player.Me.ActiveMovable == null)
        {
            IMovable movable = target.GetComponent<IMovable>();
            if (movable != null)
            {
                ActionsManager.Me.Pick(movable);
            }
        }
    }
}
