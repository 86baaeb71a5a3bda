/*
 * A canned product; once used up, the can is left as an empty tool.
 */
public class CannedProduct : Product
{
    public bool IsEmpty { get; set; }
}
