/*
 * The running kitchen's services: the player's kitchen input, the broken objects lying about and
 * the customer stands. It registers itself with Game.Services while it lives.
 */
using UnityEngine;

public class KitchenServicesComponent : MonoBehaviour
{
    public ObjectsFactory ObjectsFactory { get; } = new ObjectsFactory();

    [SerializeField] private KitchenInput kitchenInput;
    [SerializeField] private Stands stands;

    public KitchenInput KitchenInput => kitchenInput;
    public Stands Stands => stands;
    public FracturedObjects FracturedObjects { get; } = new FracturedObjects();
    public ObjectContainer ObjectContainer { get; } = new ObjectContainer();
    public Tools Tools { get; } = new Tools();

    private void Awake()
    {
        Game.Services.Register(this);
    }

    private void OnDestroy()
    {
        Game.Services.Unregister(this);
    }
}
