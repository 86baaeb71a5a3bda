/*
 * A product the shelter has only a few of: how many are left and the radiation of each.
 */
public class LimitedProduct : Product
{
    public int Count;
    public int Radiation;
}
