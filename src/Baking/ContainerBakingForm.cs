/*
 * A baking form that is a container (a cake tin): its dough slots, the first being its main one.
 */
using System.Collections.Generic;

namespace Baking
{
    public class ContainerBakingForm : Container
    {
        public List<BakingFormDoughSlot> DoughSlots = new List<BakingFormDoughSlot>();

        public BakingFormDoughSlot DoughSlot => DoughSlots[0];
    }
}
