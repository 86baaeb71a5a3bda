/*
 * A game mode's service in the kitchen scene: its clock, day flow and products. It registers
 * itself with Game.Services while it lives.
 */
using UnityEngine;

public class GameService : MonoBehaviour
{
    [SerializeField] private TimeManager time;
    [SerializeField] private DayFlowManager dayFlow;
    [SerializeField] private ProductsManager products;

    public TimeManager Time => time;
    public DayFlowManager DayFlow => dayFlow;
    public ProductsManager Products => products;

    /// <summary>The player's money in this mode.</summary>
    public float Cash { get; set; }

    protected virtual void Awake()
    {
        Game.Services.Register(this);
    }

    protected virtual void OnDestroy()
    {
        Game.Services.Unregister(this);
    }
}
