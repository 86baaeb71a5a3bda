using UnityEngine;

namespace CS.GUI.TV
{
    /// <summary>
    /// Something the TV shows for an order.
    /// </summary>
    public interface ITVDisplayable
    {
    }
}
