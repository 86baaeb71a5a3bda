/*
 * A product object lying in the kitchen.
 */
using UnityEngine;

public class Product : MonoBehaviour
{
    public ProductGroup group;
}
