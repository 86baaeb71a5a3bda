/*
 * Page card carrying a numeric id whose drop start and end do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class OrderPhoto : Page
{

    public int id;

    public override void OnDropStart()
    {
    }

    public override void OnDropEnd()
    {
    }
}
