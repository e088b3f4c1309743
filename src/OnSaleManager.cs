/*
 * The on-sale offer panel of the menu, shown or hidden by the menu.
 */
// Behaviour comes with issue [menu]
using UnityEngine;

public class OnSaleManager : MonoBehaviour
{
    public void Show(bool visible)
    {
    }
}
