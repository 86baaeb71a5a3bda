/*
 * How a cake stands in a stack of cakes: the cake it is stacked on, if any.
 */
using UnityEngine;

namespace CS.Cakes
{
    public class CakeStackingComponent : MonoBehaviour
    {
        [SerializeField] private Cake stackedOn;

        public bool CakeIsStackedOn => stackedOn != null;

        /// <summary>The cake itself and every cake stacked above it.</summary>
        public int Layers
        {
            get
            {
                int layers = 1;
                Cake self = GetComponent<Cake>();
                foreach (CakeStackingComponent other in FindObjectsOfType<CakeStackingComponent>())
                {
                    if (other.stackedOn == self)
                    {
                        layers += other.Layers;
                    }
                }

                return layers;
            }
        }
    }
}
